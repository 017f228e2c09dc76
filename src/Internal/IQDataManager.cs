/*
 * Manages capture of raw IQ data for one instrument. After a measurement, UpdateResults fetches
 * the waveform from the driver into a read-only attribute. CollectDataItems then turns a non-empty
 * capture into a data item, or raises a warning notification when the capture is empty. Save
 * writes that item through a visitor opened on the path built by UpdateFilePath. Each public step
 * except ClearResults and CollectSynchronizedAttributes first checks the same gate: a feature
 * toggle, the supported flag given at construction and the enabled attribute. When the gate is
 * off, that step does nothing or clears state. Save relies on the data item left by the latest
 * CollectDataItems and on the path left by the latest UpdateFilePath, so both must run before it.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments;
    using NationalInstruments.Core.IO;
    using NationalInstruments.FeatureToggles;
    using NationalInstruments.InstrumentFramework.Document.SourceModel;
    using NationalInstruments.InstrumentFramework.Plugin;
    using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

    internal sealed class IQDataManager : IIQDataManager
    {
        /// <summary>
        /// Key under which the driver's precision timing is stored in the waveform's extended
        /// properties, so the timing travels with the samples into the saved item.
        /// </summary>
        private const string PrecisionWaveformTimingKey = "PrecisionWaveformTiming";

        private readonly bool _isCaptureRawIQDataSupported;
        /// <summary>
        /// Holds the fetched waveforms; it is cleared whenever capture is off, so a previous
        /// capture is not turned into a data item.
        /// </summary>
        private readonly ComplexSingleEnumerableArrayAttribute _rawIQDataAttribute;

        private string _filePath;
        private IDataItem _iqDataItem;
        /// <summary>
        /// Created lazily and then reused, so the same instance can later be found and removed from
        /// the notification collection.
        /// </summary>
        private INotification _warningNotification;

        public IQDataManager(IBooleanAttribute iqDataEnabledAttribute, bool isCaptureRawIQDataSupported)
        {
            IQDataEnabledAttribute = iqDataEnabledAttribute;
            _isCaptureRawIQDataSupported = isCaptureRawIQDataSupported;

            // Read-only to users and refreshed at the start of each measurement.
            _rawIQDataAttribute = new ComplexSingleEnumerableArrayAttribute(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.StartOfMeasurement, new HelpSource(), Enumerable.Empty<string>());
            _iqDataItem = null;
            _warningNotification = null;
        }

        public IBooleanAttribute IQDataEnabledAttribute { get; }

        public void ClearResults()
        {
            _rawIQDataAttribute.Clear();
        }

        public void UpdateResults(IDriverOperations driverOperations)
        {
            // When capture is off the attribute is emptied rather than left holding the previous
            // capture.
            if (!IsCaptureRawIQDataSupportedAndEnabled())
            {
                ClearResults();
                return;
            }

            _rawIQDataAttribute.CurrentValue = FetchRawIQData(driverOperations);
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new IAttribute[] { _rawIQDataAttribute };
        }

        public void UpdateFilePath(string dataCaptureDirectory, string prefixToFilePaths, DataCaptureFormat dataFormat)
        {
            if (!IsCaptureRawIQDataSupportedAndEnabled())
            {
                return;
            }

            // Tdms and CSV keep their own extension, since the capture writes the file in that
            // format; any other format falls back to the gzipped extension.
            var extension = dataFormat == DataCaptureFormat.Tdms || dataFormat == DataCaptureFormat.CSV ? DataCapturePreferences.FileExtensionForDataCaptureFormat[dataFormat] : DataCapturePreferences.FileExtensionForDataCaptureFormat[DataCaptureFormat.GZippedTdms];
            // For example, a CSV format gives the directory combined with the prefix, the
            // RawIQData string and the CSV extension; any other format except Tdms gets the
            // gzipped Tdms extension instead.
            _filePath = LongPath.Combine(dataCaptureDirectory, prefixToFilePaths + Strings.RawIQData + extension);
        }

        public void CollectDataItems(IInstrumentNotificationCollection notificationCollection)
        {
            var warningNotification = GetWarningNotification(notificationCollection);

            if (!IsCaptureRawIQDataSupportedAndEnabled())
            {
                RemoveWarningNotification(notificationCollection, warningNotification);
                return;
            }

            // Data counts only if every check passes: the attribute is available and its first
            // waveform has samples. Otherwise the item is dropped and the warning shown, so Save
            // then writes nothing.
            if (_rawIQDataAttribute.Available && _rawIQDataAttribute.CurrentValue.Any() && _rawIQDataAttribute.Length > 0 && _rawIQDataAttribute.CurrentValue.First().SampleCount > 0)
            {
                _iqDataItem = CreateIQDataItem();
                RemoveWarningNotification(notificationCollection, warningNotification);
            }
            else
            {
                _iqDataItem = null;
                notificationCollection.Add(warningNotification);
            }
        }

        public void Save(Func<string, ICaptureDataVisitor> createDataCaptureVisitorDelegate)
        {
            if (!IsCaptureRawIQDataSupportedAndEnabled() || _iqDataItem is null)
            {
                return;
            }

            // The visitor is created for the current path and disposed once the section is
            // written, even if writing throws.
            using (var captureDataVisitor = createDataCaptureVisitorDelegate(_filePath))
            {
                WriteIQDataToFile(captureDataVisitor);
            }
        }

        private IDataItem CreateIQDataItem()
        {
            return new IQDataItem(Strings.RawIQData, _rawIQDataAttribute);
        }

        private GenericWaveform<ComplexSingle>[] FetchRawIQData(IDriverOperations driverOperations)
        {
            ComplexWaveform<ComplexSingle> complexWaveform = null;
            // The driver fills the reference; if it stays null, the method returns an empty array.
            driverOperations.FetchRawIQData(ref complexWaveform);

            var waveforms = new List<GenericWaveform<ComplexSingle>>();
            if (complexWaveform is object)
            {
                var waveform = new GenericWaveform<ComplexSingle>(Strings.RawIQData, complexWaveform.GetRawData());
                waveform.ExtendedProperties.Add(PrecisionWaveformTimingKey, complexWaveform.PrecisionTiming);
                waveforms.Add(waveform);
            }

            return waveforms.ToArray();
        }

        private void WriteIQDataToFile(ICaptureDataVisitor dataVisitor)
        {
            // The IQ data item is wrapped in a section header of the same name, and the visitor
            // walks that small tree.
            var sectionHeaderDataItem = new SectionHeaderDataItem(Strings.RawIQData, null)
            {
                Child = { _iqDataItem }
            };

            sectionHeaderDataItem.Accept(dataVisitor);
        }

        private void RemoveWarningNotification(IInstrumentNotificationCollection notificationCollection, INotification warningNotification)
        {
            // Checking first makes removal a no-op when the warning was never added.
            if (notificationCollection.Contains(warningNotification))
            {
                notificationCollection.Remove(warningNotification);
            }
        }

        private INotification GetWarningNotification(IInstrumentNotificationCollection notificationCollection)
        {
            if (_warningNotification is null)
            {
                _warningNotification = NotificationFactory.AnnounceFromWarning(Strings.RawIQDataEmptyWarningTitle, Strings.RawIQDataEmptyWarningMessage, notificationCollection, NotificationIdentifier.NoRawIQDataAvailable);
            }

            return _warningNotification;
        }

        /// <summary>
        /// All three must hold: the global feature toggle, the support flag given at construction,
        /// and the user-controlled enabled attribute.
        /// </summary>
        private bool IsCaptureRawIQDataSupportedAndEnabled()
        {
            return IFRFSigAnFeatureToggles.IsAllowCaptureRawIQDataEnabled && _isCaptureRawIQDataSupported
                && IQDataEnabledAttribute.CurrentValue;
        }
    }
}
