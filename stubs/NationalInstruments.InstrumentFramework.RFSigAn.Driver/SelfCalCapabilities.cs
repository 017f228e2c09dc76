// Stand-in for the driver layer's self-calibration capabilities of an analyzer that self-calibrates a range.
namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Reports that the analyzer can self-calibrate a range but not leave out calibration steps.
    /// </summary>
    public sealed class SelfCalCapabilities : ISelfCalCapabilities, ISelfCalStepsToOmitCapabilities
    {
        /// <inheritdoc />
        public bool SelfCalRangeSupported => true;

        /// <inheritdoc />
        public bool SelfCalStepsToOmitSupported => false;

        /// <inheritdoc />
        public bool SelfCalRangeStepsToOmitSupported => false;

        /// <summary>
        /// Gets an empty message: no self-calibration takes time.
        /// </summary>
        public string SelfCalDurationMessage => string.Empty;

        /// <summary>
        /// Gets these capabilities, which leave out no step.
        /// </summary>
        public ISelfCalStepsToOmitCapabilities SelfCalStepsToOmitCapabilities => this;

        /// <inheritdoc />
        public bool PreselectorAlignmentSupported => false;

        /// <inheritdoc />
        public bool GainReferenceSupported => false;

        /// <inheritdoc />
        public bool IFFlatnessSupported => false;

        /// <inheritdoc />
        public bool DigitizerSelfCalSupported => false;

        /// <inheritdoc />
        public bool LOSelfCalSupported => false;

        /// <inheritdoc />
        public bool AmplitudeAccuracySupported => false;

        /// <inheritdoc />
        public bool ResidualLOPowerSupported => false;

        /// <inheritdoc />
        public bool ImageSuppressionSupported => false;

        /// <inheritdoc />
        public bool SynthesizerAlignemntSupported => false;

        /// <inheritdoc />
        public bool DCOffsetSupported => false;
    }
}
