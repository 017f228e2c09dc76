/*
 * Extends the framework's device capability contract with RFSigAn feature flags, capability groups
 * for frequency, amplitude, bandwidth, system, self-calibration and multi-point noise calibration,
 * simulation and identification strings, and a factory for the mode manager.
 */
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Describes device capabilities.
    /// </summary>
    public interface IDeviceCapabilities : INI.IDeviceCapabilities
    {
        bool MonitorModeSupported { get; }
        bool DebugControlSupported { get; }
        bool DeembeddingSupported { get; }
        IFrequencyCapabilities FrequencyCapabilities { get; }
        IAmplitudeCapabilities AmplitudeCapabilities { get; }
        IBandwidthCapabilities BandwidthCapabilities { get; }
        ISystemCapabilities SystemCapabilities { get; }
        ISelfCalCapabilities SelfCalCapabilities { get; }
        IMultiPointNoiseCalibrationCapabilities MultiPointNoiseCalibrationCapabilities { get; }
        string ModelNameForSimulation { get; }
        bool IviSimulationSupported { get; }
        string DeviceForPinMapMatching { get; }
        string SimulationSetup { get; }
        string CustomBitfilesFolderName { get; }
        string UniqueIdentifier { get; }

        /// <summary>
        /// Supplies the IModeManager through which the device's supported modes, mode attributes
        /// and measurements are obtained.
        /// </summary>
        IModeManager CreateModeManager();
    }
}
