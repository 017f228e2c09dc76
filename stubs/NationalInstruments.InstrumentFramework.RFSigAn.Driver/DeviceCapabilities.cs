// Stand-in for the driver layer's description of an analyzer: one RF port, the spectrum analysis mode, monitoring,
// debug control, de-embedding and self-calibration of a range, and no simulation features.
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RF.Calibration;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// What the analyzer is and can do. The frequency, amplitude, bandwidth, system and noise calibration capability
    /// groups are not reported, so they read null.
    /// </summary>
    public sealed class DeviceCapabilities : IDeviceCapabilities
    {
        /// <summary>
        /// Describes the analyzer named <paramref name="deviceName"/>.
        /// </summary>
        public DeviceCapabilities(string deviceName)
        {
            this.UniqueIdentifier = deviceName;
        }

        /// <summary>
        /// Gets the product name.
        /// </summary>
        public string ProductName => "RF Signal Analyzer";

        /// <summary>
        /// Gets the serial number, the device name of the analyzer.
        /// </summary>
        public string SerialNumber => this.UniqueIdentifier;

        /// <summary>
        /// Gets the one source, the RF port.
        /// </summary>
        public IEnumerable<string> Sources => new[] { SpecAn.DefaultPort };

        /// <inheritdoc />
        public bool MonitorModeSupported => true;

        /// <inheritdoc />
        public bool DebugControlSupported => true;

        /// <inheritdoc />
        public bool DeembeddingSupported => true;

        /// <inheritdoc />
        public IFrequencyCapabilities FrequencyCapabilities => null;

        /// <inheritdoc />
        public IAmplitudeCapabilities AmplitudeCapabilities => null;

        /// <inheritdoc />
        public IBandwidthCapabilities BandwidthCapabilities => null;

        /// <inheritdoc />
        public ISystemCapabilities SystemCapabilities => null;

        /// <summary>
        /// Gets capabilities that offer self-calibration of a range.
        /// </summary>
        public ISelfCalCapabilities SelfCalCapabilities { get; } = new SelfCalCapabilities();

        /// <inheritdoc />
        public IMultiPointNoiseCalibrationCapabilities MultiPointNoiseCalibrationCapabilities => null;

        /// <summary>
        /// Gets the product name, which a simulated session would use.
        /// </summary>
        public string ModelNameForSimulation => this.ProductName;

        /// <inheritdoc />
        public bool IviSimulationSupported => false;

        /// <summary>
        /// Gets the device name, which pin maps name.
        /// </summary>
        public string DeviceForPinMapMatching => this.UniqueIdentifier;

        /// <summary>
        /// Gets an empty string: the analyzer is not simulated.
        /// </summary>
        public string SimulationSetup => string.Empty;

        /// <summary>
        /// Gets an empty string: the analyzer takes no custom bitfiles.
        /// </summary>
        public string CustomBitfilesFolderName => string.Empty;

        /// <summary>
        /// Gets the device name.
        /// </summary>
        public string UniqueIdentifier { get; }

        /// <inheritdoc />
        public IModeManager CreateModeManager()
        {
            return new ModeManager();
        }
    }
}
