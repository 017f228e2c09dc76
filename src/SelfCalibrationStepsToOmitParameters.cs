namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A structure that represents the specific self-calibration steps that are omitted.
    /// </summary>
    public struct SelfCalibrationStepsToOmitParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelfCalibrationStepsToOmitParameters"/> struct.
        /// </summary>
        /// <param name="preselectorAlignment">
        /// Specifies whether the device performs preselector alignment step during self-calibration.
        /// </param>
        /// <param name="gainReference">
        /// Specifies whether the device performs gain reference step during self-calibration.
        /// </param>
        /// <param name="ifFlatness">
        /// Specifies whether the device performs IF flatness step during self-calibration.
        /// </param>
        /// <param name="digitizerSelfCalSupported">
        /// Specifies whether the device performs digitizer self-calibration step during self-calibration.
        /// </param>
        /// <param name="loSelfCalSupported">
        /// Specifies whether the device performs LO self-calibration step during self-calibration.
        /// </param>
        /// <param name="amplitudeAccuracy">
        /// Specifies whether the device performs amplitude accuracy step during self-calibration.
        /// </param>
        /// <param name="residualLOPower">
        /// Specifies whether the device performs residual LO power step during self-calibration.
        /// </param>
        /// <param name="imageSupression">
        /// Specifies whether the device performs image suppression step during self-calibration.
        /// </param>
        /// <param name="synthesizerAlignment">
        /// Specifies whether the device performs synthesizer alignment step during self-calibration.
        /// </param>
        /// <param name="dCOffset">
        /// Specifies whether the device performs DC offset step during self-calibration.
        /// </param>
        public SelfCalibrationStepsToOmitParameters(bool preselectorAlignment,  bool gainReference,
            bool ifFlatness, bool digitizerSelfCalSupported, bool loSelfCalSupported,bool amplitudeAccuracy,
            bool residualLOPower, bool imageSupression, bool synthesizerAlignment, bool dCOffset)
        {
            // All ten arguments are positional booleans of the same type, so swapping two of them
            // still compiles and silently changes which step each flag controls. Keep the argument
            // order in step with the property order below. A default instance of this struct has
            // every flag false. Each flag's meaning is the one documented on its property. The
            // constructor only copies the values and does not combine or check them, so any set of
            // flags is accepted.
            this.PreselectorAlignment = preselectorAlignment;
            this.GainReference = gainReference;
            this.IFFlatness = ifFlatness;
            this.DigitizerSelfCalSupported = digitizerSelfCalSupported;
            this.LOSelfCalSupported = loSelfCalSupported;
            this.AmplitudeAccuracy = amplitudeAccuracy;
            this.ResidualLOPower = residualLOPower;
            this.ImageSupression = imageSupression;
            this.SynthesizerAlignment = synthesizerAlignment;
            this.DCOffset = dCOffset;
        }

        /// <summary>
        /// Gets a value indicating whether the device performs preselector alignment step during self-calibration.
        /// </summary>
        public bool PreselectorAlignment { get; }

        /// <summary>
        /// Gets a value indicating whether the device performs gain reference step during self-calibration.
        /// </summary>
        public bool GainReference { get; }

        /// <summary>
        /// Gets a value indicating whether the device performs IF flatness step during self-calibration.
        /// </summary>
        public bool IFFlatness { get; }

        /// <summary>
        /// Gets a value indicating whether the device performs digitizer self-calibration step during self-calibration.
        /// </summary>
        public bool DigitizerSelfCalSupported { get; }

        /// <summary>
        /// Gets a value indicating whether the device performs LO self-calibration step during self-calibration.
        /// </summary>
        public bool LOSelfCalSupported { get; }

        /// <summary>
        /// Gets a value indicating whether the device performs amplitude accuracy step during self-calibration.
        /// </summary>
        public bool AmplitudeAccuracy { get; }

        /// <summary>
        /// Gets a value indicating whether the device performs residual LO power step during self-calibration.
        /// </summary>
        public bool ResidualLOPower { get; }

        /// <summary>
        /// Gets a value indicating whether the device performs image suppression step  during self-calibration.
        /// </summary>
        public bool ImageSupression { get; }

        /// <summary>
        /// Gets a value indicating whether the device performs synthesizer alignment step during self-calibration.
        /// </summary>
        public bool SynthesizerAlignment { get; }

        /// <summary>
        /// Gets a value indicating whether the device performs  DC offset step during self-calibration.
        /// </summary>
        public bool DCOffset { get; }
    }
}
