// Stand-in for the host's waveform timing (sample interval, time offset, time stamp).
namespace NationalInstruments
{
    /// <summary>
    /// Describes when the samples of a waveform were taken.
    /// </summary>
    public sealed class PrecisionWaveformTiming
    {
        private PrecisionWaveformTiming(PrecisionTimeSpan sampleInterval, PrecisionTimeSpan timeOffset, bool hasTimeStamp)
        {
            this.SampleInterval = sampleInterval;
            this.TimeOffset = timeOffset;
            this.HasTimeStamp = hasTimeStamp;
        }

        /// <summary>
        /// Gets a timing with no interval, no offset and no time stamp.
        /// </summary>
        public static PrecisionWaveformTiming Empty { get; } = new PrecisionWaveformTiming(default, default, false);

        /// <summary>
        /// Gets the time between two samples.
        /// </summary>
        public PrecisionTimeSpan SampleInterval { get; }

        /// <summary>
        /// Gets the time of the first sample relative to the time stamp.
        /// </summary>
        public PrecisionTimeSpan TimeOffset { get; }

        /// <summary>
        /// Gets whether the timing carries a time stamp.
        /// </summary>
        public bool HasTimeStamp { get; }

        /// <summary>
        /// Creates a timing with evenly spaced samples.
        /// </summary>
        public static PrecisionWaveformTiming CreateWithRegularInterval(PrecisionTimeSpan sampleInterval, PrecisionDateTime timeStamp, PrecisionTimeSpan timeOffset)
        {
            return new PrecisionWaveformTiming(sampleInterval, timeOffset, true);
        }
    }
}
