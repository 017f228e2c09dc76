using System;
using NationalInstruments;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// This waveform implementation readily wraps an underlying array.
    /// </summary>
    /// <typeparam name="T">The Type of data.</typeparam>
    public class GenericWaveform<T> : IWaveform
    {
        /// <summary>
        /// Constructs a new wrapped array with the provided name, containing the specified samples.
        /// </summary>
        /// <param name="name">The name of the waveform.</param>
        /// <param name="samples">The sample data.</param>
        public GenericWaveform(string name, T[] samples)
        {
            // The name and samples are stored as given; the array is not copied, so later writes
            // by the caller show through Samples.
            ChannelName = name;
            Samples = samples;
            ExtendedProperties = new ExtendedPropertyDictionary();
        }

        /// <summary>
        /// Gets the <see cref="T:T[]"/> samples.
        /// </summary>
        public T[] Samples { get; }

        /// <summary>
        /// Gets the data type of this waveform.
        /// </summary>
        public Type DataType => typeof(T);

        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        public int SampleCount => Samples.Length;

        /// <inheritdoc/>
        public int Capacity
        {
            // Capacity always equals the wrapped array's length and cannot be changed, because the
            // array is fixed in size.
            get => Samples.Length;
            set => throw new NotSupportedException();
        }

        /// <inheritdoc/>
        public string ChannelName { get; set; }

        /// <inheritdoc/>
        public string UnitDescription { get; set; }

        /// <inheritdoc/>
        public ExtendedPropertyDictionary ExtendedProperties { get; }

        /// <inheritdoc/>
        public bool IsReadOnly => true;

        /// <inheritdoc/>
        public object GetService(Type serviceType) => throw new NotSupportedException();

        /// <inheritdoc/>
        public void MakeSamplesReadOnly()
        {
        }

        /// <summary>
        /// Gets a <see cref="PrecisionWaveformTiming"/> object describing timing information for the waveform.
        /// </summary>
        /// <returns>PrecisionWaveformTiming</returns>
        public PrecisionWaveformTiming GetWaveformTiming()
        {
            // This throws if the timing entry was never put into ExtendedProperties, and it fails
            // the cast if the entry holds another type.
            return (PrecisionWaveformTiming) ExtendedProperties["PrecisionWaveformTiming"];
        }
    }
}
