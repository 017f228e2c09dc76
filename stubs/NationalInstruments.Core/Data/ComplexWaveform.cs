// Stand-in for the host's complex waveform: complex samples plus timing.
using System;

namespace NationalInstruments
{
    /// <summary>
    /// Evenly timed complex samples, such as raw I/Q data.
    /// </summary>
    /// <typeparam name="T">The complex sample type.</typeparam>
    public class ComplexWaveform<T>
    {
        private readonly T[] samples;

        private ComplexWaveform(T[] samples)
        {
            this.samples = samples;
        }

        /// <summary>
        /// Gets or sets when the samples were taken.
        /// </summary>
        public PrecisionWaveformTiming PrecisionTiming { get; set; } = PrecisionWaveformTiming.Empty;

        /// <summary>
        /// Creates a waveform holding a copy of the given samples.
        /// </summary>
        public static ComplexWaveform<T> FromArray1D(T[] data)
        {
            return new ComplexWaveform<T>((T[])data.Clone());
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
