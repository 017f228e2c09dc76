// Stand-in for the host framework's formatter of double values with units. The plug-in only creates it and hands it
// to double attributes, so it stays free of WPF; the WPF formatter that shows its values is made when one is asked for.
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Formats doubles to a number of decimal places or significant digits, plain or scaled to an
    /// SI prefix.
    /// </summary>
    public class DoubleValueFormatter : INumericValueFormatter, IConfigurationExchange
    {
        private DoubleFormattingMode formattingMode;
        private int numberOfDigits;
        private MetricValueFormat metricValueFormat;

        /// <summary>
        /// Creates a formatter.
        /// </summary>
        public DoubleValueFormatter(IUnits units, DoubleFormattingMode formattingMode, int numberOfDigits, MetricValueFormat metricValueFormat)
        {
            this.Units = units;
            this.formattingMode = formattingMode;
            this.numberOfDigits = numberOfDigits;
            this.metricValueFormat = metricValueFormat;
        }

        /// <summary>
        /// Gets the units of the values.
        /// </summary>
        public IUnits Units { get; }

        /// <summary>
        /// Gets "F" plus the digits for decimal places and "G" plus the digits for significant digits.
        /// </summary>
        public string Format => (this.formattingMode == DoubleFormattingMode.SignificantDigits ? "G" : "F") + this.numberOfDigits;

        /// <summary>
        /// Gets a WPF formatter that shows values as this one does: scaled to an SI prefix in engineering notation,
        /// plain otherwise.
        /// </summary>
        public ValueFormatter ConcreteFormatter => this.metricValueFormat == MetricValueFormat.EngineeringNotation
            ? new SystemInternationalFormatter { Format = this.Format }
            : new GeneralValueFormatter(this.Format);

        /// <summary>
        /// Copies the settings of another double formatter into this one.
        /// </summary>
        public void DeepCopy(INumericValueFormatter other)
        {
            var formatter = (DoubleValueFormatter)other;
            this.formattingMode = formatter.formattingMode;
            this.numberOfDigits = formatter.numberOfDigits;
            this.metricValueFormat = formatter.metricValueFormat;
            this.Units.DeepCopy(formatter.Units);
        }

        /// <summary>
        /// Formats a value followed by its units; an SI prefix and the units are written together.
        /// </summary>
        public string FormatValueWithUnit<TValue>(TValue value, ValuePresenterArgs args)
        {
            string formattedValue = this.ConcreteFormatter.Format(value, args);
            if (string.IsNullOrEmpty(this.Units.FormattedUnits))
            {
                return formattedValue;
            }

            return this.metricValueFormat == MetricValueFormat.EngineeringNotation
                ? formattedValue + this.Units.FormattedUnits
                : formattedValue + " " + this.Units.FormattedUnits;
        }

        /// <summary>
        /// Returns the value; the units only change how it is shown.
        /// </summary>
        public double UpdateUnit(double value)
        {
            return value;
        }

        /// <summary>
        /// Writes the units into the configuration, or reads them from it.
        /// </summary>
        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            this.Units.ExchangeConfiguration(lexicon, container, export);
        }

        /// <summary>
        /// Returns an independent copy of this formatter.
        /// </summary>
        INumericValueFormatter INumericValueFormatter.Duplicate()
        {
            return new DoubleValueFormatter(this.Units.Duplicate(), this.formattingMode, this.numberOfDigits, this.metricValueFormat);
        }
    }
}
