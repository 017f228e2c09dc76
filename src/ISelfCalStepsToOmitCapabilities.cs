namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents the capabilities of the Self Cal steps to omit.
    /// </summary>
    public interface ISelfCalStepsToOmitCapabilities
    {
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the preselector alignment step during self calibration.
        /// </summary>
        bool PreselectorAlignmentSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the gain reference step during self calibration.
        /// </summary>
        bool GainReferenceSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the IF flatness step during self calibration.
        /// </summary>
        bool IFFlatnessSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the digitizer self cal step during self calibration.
        /// </summary>
        bool DigitizerSelfCalSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the LO self cal step during self calibration.
        /// </summary>
        bool LOSelfCalSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the amplitude accuracy step during self calibration.
        /// </summary>
        bool AmplitudeAccuracySupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the residual LO power step during self calibration.
        /// </summary>
        bool ResidualLOPowerSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the image suppression step during self calibration.
        /// </summary>
        bool ImageSuppressionSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the synthesizer alignment step during self calibration.
        /// </summary>
        bool SynthesizerAlignemntSupported { get; }
        /// <summary>
        /// Gets a value indicating whether the RF signal analyzer supports omitting the DC offset calibration step during self calibration.
        /// </summary>
        bool DCOffsetSupported { get; }
    }
}
