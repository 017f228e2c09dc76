// Stand-in for the host's analog waveform: samples plus timing, channel name and unit text.
using System;

namespace NationalInstruments
{
    /// <summary>
    /// Evenly timed samples of one channel.
    /// </summary>
    /// <typeparam name="T">The sample type.</typeparam>
    public class AnalogWaveform<T> : IWaveform
    {
        private readonly T[] samples;

        /// <summary>
        /// Creates a waveform of the given number of default samples.
        /// </summary>
        public AnalogWaveform(int sampleCount)
        {
            this.samples = new T[sampleCount];
        }

        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        public int SampleCount => this.samples.Length;

        /// <summary>
        /// Gets or sets the name of the channel the samples come from.
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// Gets or sets the text that describes the unit of the samples.
        /// </summary>
        public string UnitDescription { get; set; }

        /// <summary>
        /// Gets or sets when the samples were taken.
        /// </summary>
        public PrecisionWaveformTiming PrecisionTiming { get; set; } = PrecisionWaveformTiming.Empty;

        /// <summary>
        /// Gets the extra named values of the waveform.
        /// </summary>
        public ExtendedPropertyDictionary ExtendedProperties { get; } = new ExtendedPropertyDictionary();

        /// <summary>
        /// Creates a waveform holding a copy of the given samples.
        /// </summary>
        public static AnalogWaveform<T> FromArray1D(T[] data)
        {
            var waveform = new AnalogWaveform<T>(data.Length);
            Array.Copy(data, waveform.samples, data.Length);
            return waveform;
        }

        /// <summary>
        /// Returns a copy of the samples.
        /// </summary>
        public T[] GetRawData()
        {
            return (T[])this.samples.Clone();
        }
    }
}
