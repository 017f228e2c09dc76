namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Indicates the interpolation method used when adjusting the number of samples of an I/Q or trace type record.
    /// </summary>
    public enum InterpolationType
    {
        /// <summary>
        /// Use the nearest neighbor method to interpolate samples.
        /// </summary>
        Nearest,

        /// <summary>
        /// Use linear interpolation.
        /// </summary>
        Linear,

        /// <summary>
        /// Use a spline method to interpolate samples.
        /// </summary>
        Spline
    }
}
