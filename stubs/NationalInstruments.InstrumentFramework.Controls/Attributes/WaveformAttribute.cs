// Stand-in for the host framework's attribute that holds an analog waveform.
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds an analog waveform with the range of its samples, units and a name.
    /// </summary>
    /// <typeparam name="T">The sample type.</typeparam>
    public abstract class WaveformAttribute<T> : Attribute<AnalogWaveform<T>>
        where T : struct, IComparable<T>
    {
        /// <summary>
        /// Creates a waveform attribute.
        /// </summary>
        protected WaveformAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, AnalogWaveform<T> value, T minimum, T maximum, IUnits units)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
            this.Units = units;
            this.Name = string.Empty;
        }

        /// <summary>
        /// Creates a copy of another waveform attribute.
        /// </summary>
        protected WaveformAttribute(WaveformAttribute<T> that)
            : base(that)
        {
            this.Minimum = that.Minimum;
            this.Maximum = that.Maximum;
            this.Units = that.Units;
            this.Name = that.Name;
        }

        /// <summary>
        /// Gets the smallest allowed sample.
        /// </summary>
        public T Minimum { get; private set; }

        /// <summary>
        /// Gets the largest allowed sample.
        /// </summary>
        public T Maximum { get; private set; }

        /// <summary>
        /// Gets the units of the samples.
        /// </summary>
        public IUnits Units { get; private set; }

        /// <summary>
        /// Gets the name of the waveform.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Checks the waveform, then stores it with its range, units and name.
        /// </summary>
        public void UpdateWaveform(AnalogWaveform<T> analogWaveform, T minimum, T maximum, IUnits units, string name)
        {
            ArgumentNullException.ThrowIfNull(analogWaveform);
            this.VerifyValueInRange(analogWaveform.GetRawData(), minimum, maximum);
            this.Minimum = minimum;
            this.Maximum = maximum;
            this.Units = units;
            this.Name = name;
            this.ChangeBackingStore(analogWaveform);
        }

        /// <summary>
        /// Throws when a sample lies outside the range.
        /// </summary>
        protected virtual void VerifyValueInRange(IEnumerable<T> samples, T minimum, T maximum)
        {
            foreach (var sample in samples)
            {
                if (sample.CompareTo(minimum) < 0 || sample.CompareTo(maximum) > 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(samples), sample, "A sample lies outside the attribute's range.");
                }
            }
        }
    }
}
