/*
 * Extends the controls library's radix formatter with an integer, unitless Units object. The
 * formatter can be copied, duplicated, exchanged with a configuration lexicon and used to append
 * unit text to formatted values.
 */
using Newtonsoft.Json.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using InternalUnits = Units;

    internal class RadixValueFormatter : NationalInstruments.Controls.RadixValueFormatter, INumericValueFormatter,
        IConfigurationExchange
    {
        private readonly RadixBase _radixBase;

        public RadixValueFormatter(RadixBase radixBase) : base(radixBase)
        {
            _radixBase = radixBase;
            this.Units = UnitsFactory.CreateIntegerUnits(InternalUnits.Unitless);
        }

        public ValueFormatter ConcreteFormatter => this;
        public IUnits Units { get; set; }

        public void DeepCopy(INumericValueFormatter other)
        {
            // Throws InvalidCastException for any other formatter type. Only the Units are
            // involved here, not the radix.
            var concrete = (RadixValueFormatter)other;
            this.Units.DeepCopy(concrete.Units);
        }

        /// <summary>
        /// The new instance keeps the radix but starts with fresh unitless Units instead of this
        /// one's.
        /// </summary>
        public INumericValueFormatter Duplicate() => new RadixValueFormatter(_radixBase);

        public void ExchangeConfiguration(
            IConfigurationLexicon lexicon,
            JContainer container,
            bool export)
        {
            var concretelexicon = (BaseConfigurationLexicon)lexicon;
            var identifier = "{9A298A22-2CE2-4703-87A4-EF14CB92CC66}";
            // The formatter identifier entry is exchanged before the units. Export and import run
            // this same sequence, so the entries line up.
            lexicon.ExchangeConfiguration(container, concretelexicon.FormatterIdentifier, ref identifier,
                export);
            this.Units.ExchangeConfiguration(lexicon, container, export);
        }

        /// <summary>
        /// This hides the base method rather than overriding it, so it runs only when called
        /// through this type.
        /// </summary>
        public new string FormatValueWithUnit<TValue>(TValue value, ValuePresenterArgs args)
        {
            // With empty or null unit text, the formatted value is returned with no trailing
            // space. Otherwise a single space separates the value from the unit text.
            if (string.IsNullOrEmpty(this.Units.FormattedUnits))
            {
                return FormatCore(value, args);
            }

            return FormatCore(value, args) + " " + this.Units.FormattedUnits;
        }

        public double UpdateUnit(double value)
        {
            return value;
        }
    }
}
