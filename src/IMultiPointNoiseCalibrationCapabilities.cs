/*
 * Reports, as three read-only flags, whether multi-point noise calibration supports the WLAN2400M,
 * WLAN5000M and WLAN6000M channels.
 */
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Interface to describe the system capabilities.
    /// </summary>
    public interface IMultiPointNoiseCalibrationCapabilities
    {
        bool WLAN2400MChannelsSupported { get; }
        bool WLAN5000MChannelsSupported { get; }
        bool WLAN6000MChannelsSupported { get; }
    }
}
