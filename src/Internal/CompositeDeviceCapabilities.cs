/*
 * Device capabilities that extend the base composite built on the device manager, but answer their
 * own members from one active device. Every shown property, the ProductName and SerialNumber
 * overrides, and CreateModeManager read from that device on each access instead of storing copies.
 * Which device is active is fixed at construction, so a different active device needs a new
 * composite.
 */
using NationalInstruments.InstrumentFramework.RF.Calibration;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class CompositeDeviceCapabilities : BaseCompositeDeviceCapabilities<IDeviceCapabilities>, IDeviceCapabilities
    {
        /// <summary>
        /// Set once in the constructor and never replaced. The constructor does no null check, so a
        /// null here fails only when a member is first read.
        /// </summary>
        private readonly IDeviceCapabilities _activeDeviceCapabilities;

        public CompositeDeviceCapabilities(IDeviceManager deviceManager, IDeviceCapabilities activeDeviceCapabilities) : base(deviceManager)
        {
            _activeDeviceCapabilities = activeDeviceCapabilities;
        }

        #region public declarations (alphabetically)
        public bool MonitorModeSupported => _activeDeviceCapabilities.MonitorModeSupported;
        public bool DebugControlSupported => _activeDeviceCapabilities.DebugControlSupported;
        public bool DeembeddingSupported => _activeDeviceCapabilities.DeembeddingSupported;
        public IFrequencyCapabilities FrequencyCapabilities => _activeDeviceCapabilities.FrequencyCapabilities;
        public IAmplitudeCapabilities AmplitudeCapabilities => _activeDeviceCapabilities.AmplitudeCapabilities;
        public IBandwidthCapabilities BandwidthCapabilities => _activeDeviceCapabilities.BandwidthCapabilities;
        public ISystemCapabilities SystemCapabilities => _activeDeviceCapabilities.SystemCapabilities;
        public ISelfCalCapabilities SelfCalCapabilities => _activeDeviceCapabilities.SelfCalCapabilities;
        public IMultiPointNoiseCalibrationCapabilities MultiPointNoiseCalibrationCapabilities => _activeDeviceCapabilities.MultiPointNoiseCalibrationCapabilities; 
        public string ModelNameForSimulation => _activeDeviceCapabilities.ModelNameForSimulation;
        public bool IviSimulationSupported => _activeDeviceCapabilities.IviSimulationSupported;
        public string SimulationSetup => _activeDeviceCapabilities.SimulationSetup;
        public string CustomBitfilesFolderName => _activeDeviceCapabilities.CustomBitfilesFolderName;


        /// <summary>
        /// These overrides replace the base composite's product name and serial number with the
        /// active device's values.
        /// </summary>
        public override string ProductName => _activeDeviceCapabilities.ProductName;
        public override string SerialNumber => _activeDeviceCapabilities.SerialNumber;
        public string DeviceForPinMapMatching => _activeDeviceCapabilities.DeviceForPinMapMatching;
        public string UniqueIdentifier => _activeDeviceCapabilities.UniqueIdentifier;
        #endregion
        
        /// <summary>
        /// Each call is forwarded to the active device, so the mode manager comes from that
        /// device's capabilities, not from the composite.
        /// </summary>
        public RFSigAn.IModeManager CreateModeManager() => _activeDeviceCapabilities.CreateModeManager();
    }
}
