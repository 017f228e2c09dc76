namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using Composition;
    using NationalInstruments.InstrumentFramework.Converters;
    using Core;
    using Document;
    using Document.SourceModel;
    using Resources;
    using Strings = Resources.Strings;

    /// <summary>
    ///  Represents the base RF analyzer instrument.
    /// </summary>
    /// <typeparam name="TMementoType"> Relevant memento type for the instrument.</typeparam>
    internal abstract class BaseInstrument<TMementoType>
        : NationalInstruments.InstrumentFramework.BaseInstrument<TMementoType, IDriverOperations, IDeviceCapabilities>, ICustomDataCapture, IRFAnalyzerInstrument
        where TMementoType : BaseInstrumentMemento, IInstrumentMemento
    {
        /// <summary>
        /// Maps each partition choice to its option factory; a partition value missing here makes
        /// the lookup in InitializeCustomDataCapture throw.
        /// </summary>
        private readonly IReadOnlyDictionary<DataCapturePartition, Func<IMode, IPartitionOption>> _dataCapturePartitionCreatorForPartitionType =
            new Dictionary<DataCapturePartition, Func<IMode, IPartitionOption>>
            {
                { DataCapturePartition.OneFile, mode => new InstrumentPartitionOption(mode) },
                { DataCapturePartition.OneFilePerMeasurement, mode => new MeasurementPartitionOption(mode) },
                { DataCapturePartition.OneFilePerTrace, mode => new TracePartitionOption(mode) }
            };

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseInstrument{TMementoType}" /> class.
        /// </summary>
        /// <param name="parameters"> Parameters necessary to construct the instrument.</param>
        public BaseInstrument(InstrumentConstructorParameters parameters) : base(parameters)
        {
            // Registered once per instance; the observer receives state changes for the
            // instrument's whole life.
            this.AddStateObserver(new ShutdownObserver());
        }

        /// <summary>
        /// Gets the display name of the instrument.
        /// </summary>
        protected abstract string DisplayName { get; }

        /// <summary>
        /// Gets a value indicating whether the instrument supports multiple channels.
        /// </summary>
        public override bool SupportsMultipleChannels
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the target selector is visible.
        /// </summary>
        public override bool ShowTargetSelector
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the supported view type.
        /// </summary>
        public override ViewType SupportedViewTypes
        {
            get { return ViewType.Single; }
        }

        /// <summary>
        /// Gets a value indicating whether the Instrument supports Saving the Run State.
        /// </summary>
        public override bool SupportsSavingRunState
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether exportConfigurationMenuItem should be enabled.
        /// </summary>
        public override bool SupportsExportConfigurationFile
        {
            get
            {
                var memento = this.Memento;
                // Export is disabled whenever the memento reports monitor mode for the current
                // debug status.
                return !memento.MonitorMode.CurrentValue.IsMonitorMode(memento.DebugStatus.CurrentValue);
            }
        }

        /// <summary>
        /// Gets a value indicating when the instrument should start.
        /// </summary>
        public override StartupBehavior StartupBehavior
        {
            get { return StartupBehavior.WhenActive; }
        }

        /// <summary>
        /// Gets the update behavior when apply configuration context item is executed.
        /// </summary>
        public override UpdateBehavior HardwareChangeUpdateBehavior
        {
            get { return UpdateBehavior.ReinitializeIfNeeded; }
        }

        /// <summary>
        /// Gets a value indicating whether the instrument supports the SelfCalibrate method in MAX.
        /// </summary>
        public override bool SupportsSelfCalibrationInMax
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the instrument supports ExchangeConfiguration in MonitorMode.
        /// </summary>
        public override bool SupportsExchangeConfigurationInMonitorMode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the instrument operation class execute status observer.
        /// </summary>
        public IExecuteStatusObserver ExecuteStatusObserver
        {
            get
            {
                // The cast assumes InstrumentOperations is always an InstrumentOperations of the
                // same memento type; any other operations type throws InvalidCastException here.
                return ((InstrumentOperations<TMementoType>)this.InstrumentOperations).ExecuteStatusObserver;
            }

            set
            {
                ((InstrumentOperations<TMementoType>)this.InstrumentOperations).ExecuteStatusObserver = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a measurement is in progress.
        /// This value returns True when the measurement is initiated and False when the measurement is committed.
        /// </summary>
        public bool IsWaitingOnExecute
        {
            get
            {
                return ((InstrumentOperations<TMementoType>)this.InstrumentOperations).WaitingOnExecute;
            }
        }

        /// <summary>
        /// Gets the mode manager instance.
        /// </summary>
        protected IModeManager ModeManager { get; private set; }

        /// <summary>
        /// Gets the repeated source manager instance.
        /// </summary>
        protected IRepeatedAttributeSourceManager RepeatedAttributeSourceManager { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the error thrown by the instrument should be the first
        /// or last error caught in the hardware stack.
        /// </summary>
        protected override bool ShowFirstInsteadOfLastError
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the preferred number of channels to add to this instrument type.
        /// Used when the instrument calls the DeviceLinker constructor that does not take a numberOfChannelsToAdd parameter.
        /// This should be the same number of channels that would be set on the DeviceLinker constructor.
        /// </summary>
        protected override int DefaultNumberOfChannelsToAdd { get { return 1; } }

        /// <inheritdoc />
        public override IEnumerable<IAttributeSourceManager> CreateAttributeSourceManagersForInstruments()
        {
            // The managers are created here rather than in the constructor, so ModeManager and
            // RepeatedAttributeSourceManager stay null until the framework calls this.
            this.ModeManager = new ModeManager(this);
            this.RepeatedAttributeSourceManager = new RepeatedAttributeSourceManager();

            // The repeated attribute manager is listed before the mode manager; keep this order if
            // the framework processes managers in sequence.
            return new List<IAttributeSourceManager> { this.RepeatedAttributeSourceManager, this.ModeManager };
        }

        /// <inheritdoc />
        protected override void OnPinSiteAwarePreferencesChanged(object sender)
        {
            // Outside a recoverable state the preference change is dropped, not queued.
            if (this.InRecoverableState)
            {
                var action = new Action(() => this.Memento.PinSiteAwarePreferencesChanged.MarkDirty());
                // Marking the attribute dirty inside the update makes the driver reapply pin and
                // site preferences, excluding other attribute changes.
                this.UpdateHardwareWithAction(new UpdateAction(action, UpdateBehavior.UpdateWhenRunningExcludeAttributeChanges));
            }
        }

        /// <summary>
        /// Imports the configuration file.
        /// </summary>
        public void ImportConfigurationFromFile()
        {
            var filter = new Dictionary<string, string>
                        {
                            {Strings.ConfigurationFiles, "*.rfmxconfig;*.tdms"},
                            {Strings.AllFiles, "*.*"}
                        };

            var filepath = DialogUtilities.BrowseForFile(
                Strings.ImportConfiguration,
                string.Empty,
                filter);

            // An empty path means the dialog was cancelled, so nothing is imported or reset.
            if (string.IsNullOrEmpty(filepath))
            {
                return;
            }

            try
            {
                this.ImportConfigurationFile(filepath);
            }
            catch (FileVersionMismatchException exception)
            {
                // A version mismatch only reports the error and leaves the instrument state as it
                // was.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    NIMessageBox.Show(
                        System.Windows.Application.Current.MainWindow,
                        exception.Message,
                        Strings.ImportConfiguration,
                        NIMessageBoxButton.OK,
                        MessageBoxImage.Error));
            }
            catch (Exception exception)
            {
                // The message box is marshalled to the UI thread because import can fail off the
                // dispatcher.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    NIMessageBox.Show(exception.Message + "\n" + Strings.ImportConfigurationFailedMessage));

                // Any other failure may leave a half-imported configuration, so the session and
                // memento are reset to defaults.
                this.ResetToDefault();
            }
        }

        /// <summary>
        /// Loads all the attributes for the revert based on the name of the instrument.
        /// </summary>
        /// <param name="filepath">The file path to load the attributes from.</param>
        public void LoadAllForRevert(string filepath)
        {
            ((InstrumentOperations<TMementoType>)this.InstrumentOperations).LoadAllForRevert(filepath, this.Memento);
        }

        /// <summary>
        /// Import the generation configuration.
        /// </summary>
        public void ImportGenerationConfigurationFromFile()
        {
            var filter = new Dictionary<string, string>
                        {
                            {Strings.GenerationConfigurationFiles, "*.rfws;*.tdms"},
                            {Strings.AllFiles, "*.*"}
                        };

            var filepath = DialogUtilities.BrowseForFile(
                Strings.ImportGenerationConfiguration,
                string.Empty,
                filter);

            if (string.IsNullOrEmpty(filepath))
            {
                return;
            }

            try
            {
                this.ImportGenerationConfiguration(filepath);
            }
            catch (Exception exception)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    NIMessageBox.Show(exception.Message + "\n" + Strings.ImportGenerationConfigurationFailedMessage));

                // A failed generation import also resets, so a partial load never remains active.
                this.ResetToDefault();
            }
        }

        /// <summary>
        /// Reset the Instrument to its default state.
        /// </summary>
        public void ResetToDefault()
        {
            // The driver session is reset before the memento so the memento defaults are not
            // overwritten by stale session state.
            this.InstrumentOperations.DriverOperations.ResetSession();
            this.Memento.ResetToDefault();
        }

        /// <summary>
        /// Resets the instrument to its default state and starts it when possible.
        /// </summary>
        public void Preset()
        {
            this.ResetToDefault();
            // Run mode is set to Running even when the instrument cannot start, so it will start
            // later once starting is allowed.
            this.Memento.RunMode.CurrentValue = RunMode.Running;

            if (this.CanStartInstrument)
            {
                this.StartInstrument();
            }
        }

        /// <summary>
        /// Updates the configuration in the measurements.
        /// </summary>
        public override void OnNotifyUpdateConfiguration()
        {
        }

        /// <summary>
        /// Gets Instrument Data Capture Item with the specified instrument compound attribute values for a mode.
        /// </summary>
        /// <returns> Relevant <see cref="InstrumentDataCaptureItem"/>.</returns>
        public InstrumentDataCaptureItem CollectDataItem()
        {
            // Locks the memento so attribute values are not changed by another thread while the
            // data item is collected.
            lock (this.Memento)
            {
                // A null argument collects items for all of the memento's entries rather than one
                // specific mode.
                return this.Memento.CollectDataItems(null);
            }
        }

        /// <summary>
        /// Load S-Parameter External Attenuation Table From S2P File.
        /// </summary>
        public void LoadSParameterExternalAttenuationTableFromS2pFile(DeembeddingParameters deembeddingParameters)
        {
            // The S2P load is deferred into a hardware update so it runs in sequence with other
            // driver calls.
            var action = new UpdateAction(() => ((InstrumentOperations<TMementoType>)this.InstrumentOperations).LoadSParameterExternalAttenuationTableFromS2pFile(deembeddingParameters), UpdateBehavior.UpdateWhenRunningExcludeAttributeChanges);

            this.UpdateHardwareWithAction(action);
        }

        /// <summary>
        /// Schedules a full self-calibration of the device.
        /// </summary>
        /// <param name="stepsToOmit">The self-calibration steps to leave out.</param>
        public void ScheduleSelfCalibration(SelfCalibrationStepsToOmitParameters stepsToOmit)
        {
            // Like the S2P load, the self-calibration runs inside a hardware update, in sequence
            // with the other driver calls.
            var action = new UpdateAction(() => this.InstrumentOperations.DriverOperations.SelfCalibrate(stepsToOmit), UpdateBehavior.UpdateWhenRunningExcludeAttributeChanges);
            this.UpdateHardwareWithAction(action);
        }

        /// <summary>
        /// Schedules a self-calibration limited to a frequency and reference level range.
        /// </summary>
        /// <param name="rangeParameters">The frequency and reference level range.</param>
        /// <param name="stepsToOmit">The self-calibration steps to leave out.</param>
        public void ScheduleSelfCalibrationRange(SelfCalibrationRangeParameters rangeParameters, SelfCalibrationStepsToOmitParameters stepsToOmit)
        {
            var action = new UpdateAction(() => this.InstrumentOperations.DriverOperations.SelfCalibrateRange(rangeParameters, stepsToOmit), UpdateBehavior.UpdateWhenRunningExcludeAttributeChanges);
            this.UpdateHardwareWithAction(action);
        }

        /// <summary>
        /// Asynchronously performs the custom data capture of instrument.
        /// </summary>
        /// <param name="host">The composition host service for the ReportService.</param>
        /// <param name="dataCaptureDirectory">The directory where the data capture files will be stored.</param>
        /// <param name="prefixToFilePaths">The file prefix of the data capture files.</param>
        /// <param name="dataFormat">The file format (CSV or TDMS) for the data capture task.</param>
        public async Task PerformCustomDataCaptureAsync(ICompositionHost host, string dataCaptureDirectory, string prefixToFilePaths, DataCaptureFormat dataFormat)
        {
            RFSigAnCeipLogger.LogDataCapture(this.Memento.DataCapturePartitionAttribute.CurrentValue);
            // The prefix is passed by reference because InitializeCustomDataCapture appends the
            // display name and separator to it.
            var dataCap = this.InitializeCustomDataCapture(host, dataCaptureDirectory, ref prefixToFilePaths, dataFormat);
            if (dataCap != null)
            {
                await dataCap.CollectDataItemsAsync(this.CollectDataItem);
            }
        }

        /// <summary>
        /// Gets the custom data capture notification pop up message.
        /// </summary>
        /// <param name="dataFormat">The file format (CSV or TDMS) for the data capture task.</param>
        public string GetCustomDataCaptureNotificationPopupMessage(DataCaptureFormat dataFormat)
        {
            // TDMS and None return an empty string, so no popup is shown; every other format gets
            // the CSV notification.
            switch (dataFormat)
            {
                case DataCaptureFormat.None:
                case DataCaptureFormat.Tdms:
                    return string.Empty;
            }

            return string.Format(Strings.DataCaptureNotificationCsv, this.DisplayName);
        }

        /// <summary>
        /// Unregister instrument server for monitoring snapshots.
        /// </summary>
        public void UnregisterForMonitoringSnapshots()
        {
            string selector;
            // Without an active device there is no selector, so nothing is unregistered.
            if (this.Memento.ActiveDevices.Any())
            {
                // Only the first active device is unregistered, matching the single-channel
                // behaviour of this instrument.
                selector = this.Memento.ActiveDevices.First();
                this.InstrumentOperations.DriverOperations.UnregisterForMonitoringSnapshots(
                    this.Memento.Server.CurrentValue,
                    selector);
            }
        }

        /// <summary>
        /// Unregister instrument from server of the instrument.
        /// </summary>
        public void UnregisterServer()
        {
            this.InstrumentOperations.DriverOperations.UnregisterServer(this.Memento.Server.CurrentValue);
        }

        /// <summary>
        /// Creates RunModeInformation.
        /// </summary>
        /// <returns>RunModeInformation.</returns>
        protected override IRunModeInformation CreateRunModeInformation()
        {
            return new RunModeInformation((IRunModeInformationStrategy)this.InstrumentOperations);
        }

        /// <summary>
        /// Creates test stand integration operations.
        /// </summary>
        /// <param name="memento">The instrument memento.</param>
        /// <param name="driverOperations">The driver.</param>
        /// <returns>Test stand integration operations.</returns>
        protected override TestStandIntegration.ITestStandIntegrationOperations CreateTestStandIntegrationOperations(TMementoType memento, IDriverOperations driverOperations)
        {
            return new TestStandIntegration.UnsupportedTestStandIntegrationOperations(memento, driverOperations, this.DriverFactory.GetDriverName());
        }

        /// <summary>
        /// Creates the configuration lexicon.
        /// </summary>
        /// <returns>Configuration lexicon.</returns>
        protected override IConfigurationLexicon CreateConfigurationLexicon()
        {
            return new ConfigurationLexicon();
        }

        /// <summary>
        /// Tries to get the custom instrument error strategy.
        /// </summary>
        /// <param name="e">The exception that took place.</param>
        /// <param name="errorStrategy">The error strategy to return.</param>
        /// <returns>Result of request for custom error strategy.</returns>
        protected override bool TryGetCustomInstrumentErrorStrategy(Exception e, out IInstrumentErrorStrategy errorStrategy)
        {
            // Always returns a custom strategy, so the base error handling is never used; the
            // custom translator passed here is null.
            errorStrategy = new InstrumentErrorStrategy(
                this.DriverFactory.CreateDriverExceptionTranslator(),
                this.InstrumentOperations.DriverOperations,
                this.GetCustomExceptionTranslator());

            return true;
        }

        /// <summary>
        /// Gets the default function for device.
        /// </summary>
        /// <param name="deviceCapabilities">Instance of the device capabilities.</param>
        /// <returns>The default function as a string.</returns>
        protected override string GetDefaultFunctionForDevice(IDeviceCapabilities deviceCapabilities)
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the DeviceInformation for preferred devices.
        /// </summary>
        /// <param name="deviceManager">The DeviceManager containing DeviceInformation instances.</param>
        /// <returns>An enumeration of DeviceInformation that have been previously selected in order to match the most up to date DeviceInformation.</returns>
        protected override IEnumerable<IDeviceInformation> GetPreferredDevices(IDeviceManager deviceManager)
        {
            var preferredDevices = deviceManager.PreferredDevices;
            // Only the first preferred device is used, since the instrument supports a single
            // channel.
            if (preferredDevices.Any())
            {
                return new List<IDeviceInformation> { preferredDevices.First() };
            }

            return new List<IDeviceInformation> { this.GetDefaultDevice(deviceManager) };
        }

        /// <summary>
        /// Gets the default device. The default device is the first device that match the selector string.
        /// </summary>
        /// <param name="deviceManager">The device manager.</param>
        /// <returns>The DeviceInformation</returns>
        protected override IDeviceInformation GetDefaultDevice(IDeviceManager deviceManager)
        {
            // When the targeted device is defined (i.e. device is not virtual), use the device identifier
            if (!string.IsNullOrEmpty(this.DeviceListInformation.DeviceIdentifiers.FirstOrDefault()?.Name))
            {
                // Uses the first listed identification information rather than searching the
                // device manager.
                return deviceManager.GetDeviceInformation(this.DeviceListInformation.DeviceIdentificationInformations.First());
            }

            // Else, the device is virtual, so pick the first available device. If none found, just pick the first virtual device.
            var deviceIdInfo = deviceManager.DeviceIdentificationInformations
                                            .Where((deviceIdInfo) => deviceManager.GetDeviceInformation(deviceIdInfo).DevicePresence is DevicePresence.Available)
                                            .FirstOrDefault() ?? deviceManager.DeviceIdentificationInformations.First();

            // Then, we use the device manager to get the device information
            return deviceManager.GetDeviceInformation(deviceIdInfo);
        }

        /// <summary>
        /// Gets the custom instrument exception translator.
        /// </summary>
        /// <returns>Custom Exception Translator.</returns>
        protected override IExceptionTranslator GetCustomExceptionTranslator()
        {
            return null;
        }

        private DataCapture InitializeCustomDataCapture(ICompositionHost host, string dataCaptureDirectory, ref string prefixToFilePaths, DataCaptureFormat dataFormat)
        {
            // Example: prefix "Run1" and display name "SpecAn" become "Run1 SpecAn" followed by
            // the group separator.
            prefixToFilePaths += " " + this.DisplayName + NationalInstruments.InstrumentFramework.Resources.Strings.DataCaptureGroupNameSeparator;
            // The partition option is built for the active mode only, so captures cover that mode
            // alone.
            var partitionOption = this._dataCapturePartitionCreatorForPartitionType[this.Memento.DataCapturePartitionAttribute.CurrentValue]
                                  .Invoke(this.Memento.ActiveMode);
            partitionOption.UpdateFileList(string.Empty, prefixToFilePaths, DataCaptureUtilities.CsvFileExtension);
            var iqDataManager = this.Memento.ActiveMode.IQDataManager;
            // The IQ manager is given the updated prefix so IQ files share names with the other
            // capture files.
            iqDataManager.UpdateFilePath(dataCaptureDirectory, prefixToFilePaths, dataFormat);
            var dataCaptureStrategy = partitionOption.CreateCaptureStrategy(dataCaptureDirectory);
            return new DataCapture(host, dataCaptureStrategy, dataFormat, iqDataManager, this.NotificationCollection);
        }

        private void ImportConfigurationFile(string filepath)
        {
            ((InstrumentOperations<TMementoType>)this.InstrumentOperations).ImportConfigurationFile(filepath, this.Memento);
            // The import writes into the memento only; the following update pushes it to hardware.
            this.UpdateInstrumentAfterImport();
        }

        private void ImportGenerationConfiguration(string filepath)
        {
            ((InstrumentOperations<TMementoType>)this.InstrumentOperations).ImportGenerationConfiguration(filepath, this.Memento);
            this.UpdateInstrumentAfterImport();
        }

        private void UpdateInstrumentAfterImport()
        {
            // The empty action exists only to trigger a hardware update that applies the freshly
            // imported memento.
            var action = new Action(() => { });
            this.UpdateHardwareWithAction(new UpdateAction(action, UpdateBehavior.UpdateWhenRunningExcludeAttributeChanges));
        }
    }
}
