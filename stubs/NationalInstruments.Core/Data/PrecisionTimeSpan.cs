// Stand-in for the host's high-precision time span.
namespace NationalInstruments
{
    /// <summary>
    /// A length of time in seconds.
    /// </summary>
    public readonly struct PrecisionTimeSpan
    {
        /// <summary>
        /// Creates a time span of the given number of seconds.
        /// </summary>
        public PrecisionTimeSpan(double seconds)
        {
            this.TotalSeconds = seconds;
        }

        /// <summary>
        /// Gets the length in seconds.
        /// </summary>
        public double TotalSeconds { get; }
    }
}
