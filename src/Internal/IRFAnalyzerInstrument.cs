using NationalInstruments.Core;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.SourceModel;
using NationalInstruments.InstrumentFramework.TestStandIntegration;
using NationalInstruments.SourceModel;
using Newtonsoft.Json.Linq;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.InstrumentFramework.Document.Plugin;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RF.Deembedding;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Instrument-level operations: preset, reset, loading and reverting configuration, and monitor
    /// mode registration.
    /// </summary>
    internal interface IRFAnalyzerInstrument : IInstrument, IMonitorModeChangeObserver, IAttributeUpdateStrategy, IConnectionStatusChangeObserver, ITestStandIntegrationOperationsProvider, IInstrumentDebugInformation, IExternalSessionStatusObserver, IQueryService
    {
        /// <summary>
        /// Gets or sets the execute status observer.
        /// </summary>
        IExecuteStatusObserver ExecuteStatusObserver { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is waiting on execute.
        /// </summary>
        bool IsWaitingOnExecute { get; }

        /// <summary>
        /// Presets this instance.
        /// </summary>
        void Preset();

        /// <summary>
        /// Resets the instrument to default state
        /// </summary>
        void ResetToDefault();

        /// <summary>
        /// Import instrument memento from a specified config file.
        /// </summary>
        void ImportConfigurationFromFile();

        /// <summary>
        /// Revert the instrument memento from configuration file.
        /// </summary>
        /// <param name="filepath">The file path of the configuration file to import from.</param>
        void LoadAllForRevert(string filepath);

        /// <summary>
        /// Imports the generation configuration from file.
        /// </summary>
        void ImportGenerationConfigurationFromFile();

        /// <summary>
        /// Unregisters from monitoring snapshots from RFmx in monitor mode.
        /// </summary>
        void UnregisterForMonitoringSnapshots();

        /// <summary>
        /// Unregisters the server.
        /// </summary>
        void UnregisterServer();

        /// <summary>
        /// Loads the external attenuation table from s2p file.
        /// </summary>
        /// <param name="deembeddingParameters">The de-embedding parameters.</param>
        void LoadSParameterExternalAttenuationTableFromS2pFile(DeembeddingParameters deembeddingParameters);

        /// <summary>
        /// Schedules a full self-calibration of the device.
        /// </summary>
        /// <param name="stepsToOmit">The self-calibration steps to leave out.</param>
        void ScheduleSelfCalibration(SelfCalibrationStepsToOmitParameters stepsToOmit);

        /// <summary>
        /// Schedules a self-calibration limited to a frequency and reference level range.
        /// </summary>
        /// <param name="rangeParameters">The frequency and reference level range.</param>
        /// <param name="stepsToOmit">The self-calibration steps to leave out.</param>
        void ScheduleSelfCalibrationRange(SelfCalibrationRangeParameters rangeParameters, SelfCalibrationStepsToOmitParameters stepsToOmit);
    }
}
