/*
 * Keeps a snapshot of the instrument configuration in a temporary TDMS file so it can be restored
 * later. Two framework attributes hold the state: a read-only path chosen once at construction,
 * and a flag telling whether a usable snapshot exists. Save writes the snapshot through the debug
 * mode strategy, Load queues restoration on the instrument as an update action, and Clear deletes
 * the file. Every failure path leaves the flag false. CollectSynchronizedAttributes returns both
 * attributes to the caller.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Windows;
using NationalInstruments.Core;
using NationalInstruments.Core.IO;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class RevertConfiguration
    {
        private readonly IStringAttribute _revertFilePathAttribute;
        private readonly IBooleanAttribute _revertAvailabilityAttribute;

        public RevertConfiguration()
        {
            _revertFilePathAttribute = CreateRevertFilepathAttribute();
            _revertAvailabilityAttribute = CreateRevertAvailabilityAttribute();
        }

        /// <summary>
        /// This is true only after a successful Save, until Clear, a failed Save or a failed load
        /// resets it.
        /// </summary>
        public bool IsRevertAvailable => _revertAvailabilityAttribute.CurrentValue;

        public void Save(IDebugModeStrategy debugModeStrategy)
        {
            try
            {
                // An earlier snapshot at the same path is deleted first, so the new save starts
                // with no file present.
                if (IsRevertAvailable)
                {
                    DeleteFileIfExists(_revertFilePathAttribute.CurrentValue);
                }

                debugModeStrategy.SaveAllForRevert(_revertFilePathAttribute.CurrentValue);
                // The flag is set only after SaveAllForRevert returns. Any exception from deleting
                // or saving goes to the catch, which marks the snapshot unavailable and does not
                // rethrow.
                _revertAvailabilityAttribute.CurrentValue = true;
            }
            catch
            {
                _revertAvailabilityAttribute.CurrentValue = false;
            }
        }

        public void Load(IRFAnalyzerInstrument instrument)
        {
            // Restoration is wrapped in an UpdateAction with OnSessionOpen behavior and handed to
            // the instrument, which decides when it runs. Load errors are handled in
            // LoadAllForRevert, not here.
            var action = new UpdateAction(() => LoadAllForRevert(instrument), UpdateBehavior.OnSessionOpen);
            instrument.UpdateHardwareWithAction(action);
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new List<IAttribute>
            {
                _revertFilePathAttribute,
                _revertAvailabilityAttribute
            };
        }

        public void Clear()
        {
            try
            {
                DeleteFileIfExists(_revertFilePathAttribute.CurrentValue);
            }
            finally
            {
                // This runs in finally, so the flag is cleared even when deletion throws; that
                // exception still reaches the caller.
                _revertAvailabilityAttribute.CurrentValue = false;
            }
        }

        private static void DeleteFileIfExists(string tempfilePath)
        {
            if (NationalInstruments.Core.IO.LongPathFile.Exists(tempfilePath))
            {
                NationalInstruments.Core.IO.LongPathFile.Delete(tempfilePath);
            }
        }

        private static string GetUniqueTempFilePath()
        {
            // Makes up to 100 attempts. An attempt fails only if building the path or deleting a
            // stale file throws.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    // Builds a random file name in the system temp folder and appends a .tdms
                    // extension.
                    var tempFilePath = LongPath.Combine(LongPath.GetTempPath(), LongPath.GetRandomFileName() + ".tdms");
                    DeleteFileIfExists(tempFilePath);
                    return tempFilePath;
                }
                catch
                {
                    continue;
                }
            }

            // After 100 failed attempts, the path attribute is created with an empty string.
            return string.Empty;
        }

        private void LoadAllForRevert(IRFAnalyzerInstrument instrument)
        {
            try
            {
                instrument.LoadAllForRevert(_revertFilePathAttribute.CurrentValue);
            }
            catch (Exception e)
            {
                // The message box is shown through the application dispatcher so it runs on the UI
                // thread. Invoke blocks until the user dismisses it, and only after that is the
                // instrument reset and the flag cleared.
                Application.Current.Dispatcher.Invoke(() =>
                    NIMessageBox.Show(e.Message + Environment.NewLine + Strings.RevertFailed,
                                    Strings.RevertConfiguration,
                                    NIMessageBoxButton.OK,
                                    MessageBoxImage.Error));
                instrument.ResetToDefault();
                _revertAvailabilityAttribute.CurrentValue = false;
            }
        }

        /// <summary>
        /// The path is generated once per instance, and every Save, Clear and load reuses it.
        /// </summary>
        private IStringAttribute CreateRevertFilepathAttribute() =>
            AttributeFactory.CreateStringAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.OnSessionClosing,
                new HelpSource(),
                GetUniqueTempFilePath());

        /// <summary>
        /// Starts false because no snapshot exists until Save succeeds.
        /// </summary>
        private IBooleanAttribute CreateRevertAvailabilityAttribute() =>
            AttributeFactory.CreateBooleanAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.OnSessionClosing,
                new HelpSource(),
                false);
    }
}
