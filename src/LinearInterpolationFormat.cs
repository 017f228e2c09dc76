namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Specifies format for linear interpolation.
    /// </summary>
    public enum LinearInterpolationFormat
    {
        /// <summary>
        /// Use real/imaginary format.
        /// </summary>
        RealAndImaginary,

        /// <summary>
        /// Use magnitude/phase format.
        /// </summary>
        MagnitudeAndPhase,

        /// <summary>
        /// Use magnitude in dB/phase format.
        /// </summary>
        Magnitude_dB_AndPhase,
    }
}
