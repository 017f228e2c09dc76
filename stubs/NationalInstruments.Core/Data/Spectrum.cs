// Stand-in for the host's spectrum: samples at evenly spaced frequencies.
namespace NationalInstruments
{
    /// <summary>
    /// Samples at the frequencies StartFrequency + i * FrequencyIncrement.
    /// </summary>
    /// <typeparam name="T">The sample type.</typeparam>
    public class Spectrum<T> : IWaveform
    {
        /// <summary>
        /// Creates a spectrum of the given number of default samples.
        /// </summary>
        public Spectrum(int sampleCount)
        {
            this.Samples = new T[sampleCount];
        }

        /// <summary>
        /// Gets the samples; element i belongs to StartFrequency + i * FrequencyIncrement.
        /// </summary>
        public T[] Samples { get; }

        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        public int SampleCount => this.Samples.Length;

        /// <summary>
        /// Gets or sets the frequency of the first sample, in hertz.
        /// </summary>
        public double StartFrequency { get; set; }

        /// <summary>
        /// Gets or sets the frequency step between samples, in hertz.
        /// </summary>
        public double FrequencyIncrement { get; set; }

        /// <summary>
        /// Gets or sets the name of the channel the samples come from.
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// Gets or sets the text that describes the unit of the samples.
        /// </summary>
        public string UnitDescription { get; set; }

        /// <summary>
        /// Gets the extra named values of the spectrum.
        /// </summary>
        public ExtendedPropertyDictionary ExtendedProperties { get; } = new ExtendedPropertyDictionary();
    }
}
