/*
 * Merges the base, debug, debug-state and self-calibration driver operation contracts into one
 * RFSigAn session interface. It adds mode handling, acquisition control, configuration import and
 * revert files, monitor-mode snapshot reads, port and session queries, raw IQ fetching and
 * range-limited self-calibration. Several members hand back results through out or ref parameters
 * instead of return values, so callers must supply variables for them.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Driver Operations for RFSigAn.
    /// </summary>
    public interface IDriverOperations : INI.IDriverOperations, INI.Debug.IDriverOperations, INI.Debug.IDebugStateOperations, INI.RF.Calibration.ISelfCalOperations
    {
        string ActiveMode { get; }
        bool ResultsAvailable { get; }
        bool CanAcquire { get; }
        bool CanQuery { get; }
        string DriverVersion { get; }

        bool CachedResultAvailable { get; }

        void InitializeSessionIfNecessaryForStandaloneMode(GrpcDeviceServerIdentifier serverIdentifier, IEnumerable<SourceIdentificationInformation> sourceIdentificationInformations, SessionType preferredSessionType, DataSource dataSource);

        void AbortConditionally();
        void Initiate();
        bool TryAnalyzeFromFile(string filename);
        void CheckMeasurementStatus(out MeasurementStatus measurementStatus);
        /// <summary>
        /// Whether the wait finished is reported only through completed, so callers must check it
        /// before treating the acquisition as done.
        /// </summary>
        void WaitForAcquisitionComplete(double timeout, out bool completed);
        void UpdateMode(string currentMode);
        void EnableModeWithDefaultSignal(string mode);
        void RemoveAllModes();
        int ImportGenerationConfiguration(string filePath);
        /// <summary>
        /// Returns an int and also hands back, through sfpOnlyAttributesString, text about the
        /// SFP-only attributes.
        /// </summary>
        int ImportConfigurationFile(string filePath, out string sfpOnlyAttributesString);
        /// <summary>
        /// Takes the same kind of file path as LoadAllForRevert, so a save here is meant to be
        /// loaded back later.
        /// </summary>
        void SaveAllForRevert(string filePath);
        void LoadAllForRevert(string filePath);
        string GetActiveModeInSession();
        IEnumerable<string> GetLoadedModesInSession();
        void ResetSession();
        void ClearWarnings();
        bool IsMeasurementDone();
        void PollForMonitorModeSnapshots(IMonitorModeFilter monitorModeFilter);
        /// <summary>
        /// Returns whether a read began and sets validated separately; a started read pairs with
        /// EndMonitorModeRead.
        /// </summary>
        bool TryStartMonitorModeRead(IMonitorModeFilter monitorModeFilter, out bool validated);
        void EndMonitorModeRead();
        void ConfigureForceAllTracesEnabled(bool forceAllTracesEnabled);
        void LoadSParameterExternalAttenuationTableFromS2pFile(DeembeddingParameters deembeddingParameters);
        IEnumerable<string> GetAvailablePorts();
        void UnregisterForMonitoringSnapshots(GrpcDeviceServerIdentifier serverIdentifier, string resourceName);
        void UnregisterServer(GrpcDeviceServerIdentifier serverIdentifier);
        ISessionConfiguration GetSessionConfiguration();
        bool DoesHighPrioritySessionExist();
        /// <summary>
        /// Fills the caller's waveform through the ref parameter and returns an int alongside it.
        /// </summary>
        int FetchRawIQData(ref ComplexWaveform<ComplexSingle> complexWaveform);

        /// <summary>
        /// Self-calibrates the device, leaving out the given steps.
        /// </summary>
        void SelfCalibrate(SelfCalibrationStepsToOmitParameters stepsToOmit);

        /// <summary>
        /// Self-calibrates the device for the given frequency and reference level range only,
        /// leaving out the given steps.
        /// </summary>
        void SelfCalibrateRange(SelfCalibrationRangeParameters rangeParameters, SelfCalibrationStepsToOmitParameters stepsToOmit);
    }
}
