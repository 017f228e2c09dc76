using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Resources;
using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     Represents a value formatter of SI units.  Also contains some of the methods traditionally contained in
    ///     FrequencyMetricValueFormatter to make it a drop in change.
    /// </summary>
    public abstract class SIValueFormatter : NumericValueFormatter
    {
        /// <summary>
        /// General format, used for parsing and whenever a negative decimal count is requested.
        /// </summary>
        private const string DefaultFormatSpecifier = "G";

        private readonly NationalInstruments.Controls.SystemInternationalFormatter _systemInternationalFormatter;


        /// <summary>
        ///     Implementation of IUnit for frequency, with equal bias to both metric and data. Currently includes MetricUnits,
        ///     BytesTransferredUnits and BytesPerSecondDataUnits; additional units can be easily added via this IUnit
        /// </summary>
        /// <param name="unit">A mechanism to decide which units will be used to display fequency.</param>
        protected SIValueFormatter(IUnits unit)
            : base(DefaultFormatSpecifier, unit)
        {
            // The units are also stored on this class, since serialization and unit suffixes read
            // them from here.
            Units = unit;
            _systemInternationalFormatter = new SystemInternationalFormatter();
        }

        /// <summary>
        ///     Implementation of MetricValueFormat, contains only value. Currrently used in C# Nodes
        /// </summary>
        public MetricValueFormat MetricValueFormat { get { return MetricValueFormat.None; } }

        /// <summary>
        ///     Ensures that serialization of the high level units type is maintained by serializing at the Value Format level.
        /// </summary>
        /// <param name="lexicon">The instance of the lexicon which is stuffing this.</param>
        /// <param name="container">The thing that gets stuffed.</param>
        /// <param name="export">True if we are exporting, false other wise.</param>
        public override void ExchangeConfiguration(IConfigurationLexicon lexicon, Newtonsoft.Json.Linq.JContainer container, bool export)
        {
            // Only the units are exchanged, so the formatter's own state is not part of the
            // configuration.
            Units.ExchangeConfiguration(lexicon, container, export);
        }

        /// <summary>
        ///     This is the MetricFormatter equivalent for this numeric formatter. We do this so that it is obvious to the users what
        ///     format this class is expecting.
        /// </summary>
        /// <param name="value">The value that is to be formatted.</param>
        /// <param name="args">The ValuePresenterArgs</param>
        public string FormatValueWithoutSIUnit(double value, NationalInstruments.Controls.Primitives.ValuePresenterArgs args)
        {
            // Formats and parses the result again to remove the SI prefix, so "1.5k" becomes 1500;
            // output that cannot be parsed gives the null display string.
            string formattedReturnString = FormatCore(value, args);
            if (TryParse(formattedReturnString, args, out double returnDouble))
            {
                return returnDouble.ToString(args.Culture);
            }

            return Strings.DoubleNullValueStringForCursorsAndMeasurements;
        }

        /// <summary>
        ///     This is the MetricFormatter equivalent for this numeric formatter. We do this so that it is obvious to the users what
        ///     format this class is expecting.
        /// </summary>
        public override string FormatValueWithUnit<TValue>(TValue value, NationalInstruments.Controls.Primitives.ValuePresenterArgs args)
        {
            // Appends the base unit straight after the value, with no space in between.
            return $"{FormatCore<TValue>(value, args)}{Units.BaseUnits}";
        }

        public override TData Parse<TData>(string value, NationalInstruments.Controls.Primitives.ValuePresenterArgs args)
        {
            return _systemInternationalFormatter.Parse<TData>(value, args);
        }

        public override bool TryParse<TData>(string value, NationalInstruments.Controls.Primitives.ValuePresenterArgs args, out TData parsedValue)
        {
            // Parsing goes entirely through the SI formatter, so prefixed input such as "2M" is
            // accepted.
            return _systemInternationalFormatter.TryParse(value, args, out parsedValue);
        }

        // This method does nothing because it has already converted units
        public override double UpdateUnit(double value)
        {
            return value;
        }

        #region Private Helpers
        /// <summary>
        /// Returning a negative number selects the general format instead of a fixed number of
        /// decimal places.
        /// </summary>
        protected abstract int GetDesiredNumberOfDecimalPlacesInSIValue(double value);

        protected override string FormatCore<TData>(TData value, NationalInstruments.Controls.Primitives.ValuePresenterArgs args)
        {
            var numericControl = args?.Context as NationalInstruments.Controls.Primitives.INumericControl<TData, TData>;
            if (numericControl != null)
            {
                // WPF does not pass the value from the binding that is being edited to the value presenter when in edit mode
                // Because of this we need to use the value from the control instead of the one passed to the method
                value = numericControl.Value;
            }

            var doubleValue = Convert.ToDouble(value);

            //  When the Double Value is NaN, we want to return an empty string. 
            if (double.IsNaN(doubleValue))
            {
                // NaN is checked before the decimal count is asked for, so the derived classes
                // never receive NaN.
                return Strings.DoubleNullValueStringForCursorsAndMeasurements;
            }

            int numberOfDecimalPlacesInSIValue = GetDesiredNumberOfDecimalPlacesInSIValue(doubleValue);
            // For example, 2 gives "F2", so 1234.5 shows as 1.23k; -1 gives "G". The setting is
            // kept on the shared formatter, so calls made at the same time can interfere.
            _systemInternationalFormatter.Format = numberOfDecimalPlacesInSIValue >= 0 ? $"F{numberOfDecimalPlacesInSIValue}" : DefaultFormatSpecifier;
            return _systemInternationalFormatter.Format(value, args);
        }
        #endregion
    }
}
