// Stand-in for the host framework's attribute that holds a spectrum.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds a spectrum with the range of its samples, units and a name.
    /// </summary>
    /// <typeparam name="T">The sample type.</typeparam>
    public abstract class SpectrumAttribute<T> : Attribute<Spectrum<T>>
        where T : struct, IComparable<T>
    {
        /// <summary>
        /// Creates a spectrum attribute.
        /// </summary>
        protected SpectrumAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, Spectrum<T> value, T minimum, T maximum, IUnits units)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
            this.Units = units;
            this.Name = string.Empty;
        }

        /// <summary>
        /// Creates a copy of another spectrum attribute.
        /// </summary>
        protected SpectrumAttribute(SpectrumAttribute<T> that)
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
        /// Gets the name of the spectrum.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Checks the spectrum, then stores it with its range, units and name.
        /// </summary>
        public void UpdateSpectrum(Spectrum<T> spectrum, T minimum, T maximum, IUnits units, string name)
        {
            this.VerifyValueInRange(spectrum, minimum, maximum);
            this.Minimum = minimum;
            this.Maximum = maximum;
            this.Units = units;
            this.Name = name;
            this.ChangeBackingStore(spectrum);
        }

        /// <summary>
        /// Throws when the spectrum is null or a sample lies outside the range.
        /// </summary>
        protected virtual void VerifyValueInRange(Spectrum<T> spectrum, T minimum, T maximum)
        {
            ArgumentNullException.ThrowIfNull(spectrum);
            foreach (var sample in spectrum.Samples)
            {
                if (sample.CompareTo(minimum) < 0 || sample.CompareTo(maximum) > 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(spectrum), sample, "A sample lies outside the attribute's range.");
                }
            }
        }
    }
}
