using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Wraps a fixed sample array; capacity cannot change and services are not available.
    /// </summary>
    public class GenericWaveform<T> : IWaveform
    {
        public GenericWaveform(string name, T[] samples)
        {
            ChannelName = name;
            // The array passed in is stored as given, so the caller's later changes to it show up
            // in Samples.
            Samples = samples;
            _extendedProperty = new ExtendedPropertyDictionary();
        }

        public T[] Samples
        {
            get;
            private set;
        }

        public Type DataType => typeof(T);

        /// <summary>
        /// Throws NullReferenceException if the waveform was built with a null array, as does
        /// Capacity.
        /// </summary>
        public int SampleCount => Samples.Length;

        /// <summary>
        /// Gets the number of samples the waveform holds. Changing the capacity is not supported.
        /// </summary>
        /// <exception cref="NotSupportedException">
        /// Thrown when the capacity is set.
        /// </exception>
        public int Capacity
        {
            get
            {
                return Samples.Length;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets the label for this waveform.
        /// </summary>
        public string ChannelName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the unit description for this waveform.
        /// </summary>
        public string UnitDescription
        {
            get;
            set;
        }

        private readonly ExtendedPropertyDictionary _extendedProperty;

        public ExtendedPropertyDictionary ExtendedProperties => _extendedProperty;

        /// <summary>
        /// Specifies whether the samples within this waveform may be changed.
        /// </summary>
        public bool IsReadOnly => true;

        /// <summary>
        /// Retrieving services is not supported by this waveform.
        /// </summary>
        /// <param name="serviceType">The service type.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="NotSupportedException">Always thrown.</exception>
        public object GetService(Type serviceType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Does nothing; IsReadOnly already always returns true.
        /// </summary>
        public void MakeSamplesReadOnly()
        {
        }
    }
}
