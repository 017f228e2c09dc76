namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A structure that represents the minimum and maximum values of frequency and reference level.
    /// </summary>
    public struct SelfCalibrationRangeParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelfCalibrationRangeParameters"/> struct.
        /// </summary>
        /// <param name="minimumFrequency">
        /// The minimum frequency.
        /// </param>
        /// <param name="maximumFrequency">
        /// The maximum frequency.
        /// </param>
        /// <param name="minimumReferenceLevel">
        /// The minimum reference level.
        /// </param>
        /// <param name="maximumReferenceLevel">
        /// The maximum reference level.
        /// </param>
        public SelfCalibrationRangeParameters(double minimumFrequency, double maximumFrequency, double minimumReferenceLevel, double maximumReferenceLevel)
        {
            // The four values are stored as given. The constructor neither orders nor checks
            // minimum against maximum.
            this.MinimumFrequency = minimumFrequency;
            this.MaximumFrequency = maximumFrequency;
            this.MinimumReferenceLevel = minimumReferenceLevel;
            this.MaximumReferenceLevel = maximumReferenceLevel;
        }

        /// <summary>
        /// Gets the minimum frequency.
        /// </summary>
        public double MinimumFrequency { get; }

        /// <summary>
        /// Gets the maximum frequency.
        /// </summary>
        public double MaximumFrequency { get; }

        /// <summary>
        /// Gets the minimum reference level.
        /// </summary>
        public double MinimumReferenceLevel { get; }

        /// <summary>
        /// Gets the maximum reference level.
        /// </summary>
        public double MaximumReferenceLevel { get; }
    }
}
