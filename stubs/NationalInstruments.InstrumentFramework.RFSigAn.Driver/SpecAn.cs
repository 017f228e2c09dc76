// Stand-in for the driver layer's spectrum analysis mode: its name, the tags of its settings and results, and
// the defaults the driver session starts from; also the name of the transmit power mode, which shares them.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// The spectrum analysis mode of the driver session.
    /// </summary>
    public static class SpecAn
    {
        /// <summary>
        /// The mode name.
        /// </summary>
        public const string ModeName = "SpecAn";

        /// <summary>
        /// The name of the transmit power mode, which has the settings of this mode and only its power measurement.
        /// </summary>
        public const string TxpModeName = "TXP";

        /// <summary>
        /// The centre frequency in Hz.
        /// </summary>
        public const string CenterFrequency = "CenterFrequency";

        /// <summary>
        /// The span in Hz.
        /// </summary>
        public const string Span = "Span";

        /// <summary>
        /// The reference level in dBm.
        /// </summary>
        public const string ReferenceLevel = "ReferenceLevel";

        /// <summary>
        /// The selected RF port, by name.
        /// </summary>
        public const string SelectedPorts = "SelectedPorts";

        /// <summary>
        /// The name of the spectrum measurement.
        /// </summary>
        public const string Spectrum = "Spectrum";

        /// <summary>
        /// Whether the spectrum measurement is enabled.
        /// </summary>
        public const string SpectrumEnabled = "Spectrum.Enabled";

        /// <summary>
        /// The power units of the spectrum: 0 for dBm, 1 for dBm/Hz.
        /// </summary>
        public const string SpectrumPowerUnits = "Spectrum.PowerUnits";

        /// <summary>
        /// The acquired spectrum.
        /// </summary>
        public const string SpectrumTrace = "Spectrum.Trace";

        /// <summary>
        /// The frequency of the highest spectrum bin in Hz.
        /// </summary>
        public const string PeakFrequency = "Spectrum.PeakFrequency";

        /// <summary>
        /// The level of the highest spectrum bin, in the spectrum's power units.
        /// </summary>
        public const string PeakPower = "Spectrum.PeakPower";

        /// <summary>
        /// The name of the power measurement.
        /// </summary>
        public const string Power = "Power";

        /// <summary>
        /// Whether the power measurement is enabled.
        /// </summary>
        public const string PowerEnabled = "Power.Enabled";

        /// <summary>
        /// The mean power of the acquired IQ record in dBm.
        /// </summary>
        public const string AveragePower = "Power.AveragePower";

        /// <summary>
        /// The port every device of the stand-in offers.
        /// </summary>
        public const string DefaultPort = "rf0";

        /// <summary>
        /// The value of each setting before anything is written to the session.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, object> Defaults = new Dictionary<string, object>
        {
            { CenterFrequency, 1e9 },
            { Span, 10e6 },
            { ReferenceLevel, 0.0 },
            { SelectedPorts, DefaultPort },
            { SpectrumEnabled, true },
            { SpectrumPowerUnits, 0L },
            { PowerEnabled, true },
        };
    }
}
