using NationalInstruments.Controls.Primitives;
using System;
using System.Globalization;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// <see cref="ValueFormatter"/> implementation representing the Relative Frequency.
    /// </summary>
    internal sealed class RelativeFrequencyValueFormatter : ValueFormatter, IRelativeFrequencyValueFormatter
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RelativeFrequencyValueFormatter"/> class. 
        /// </summary>
        /// <param name="centerFrequency">center frequency.</param>
        /// <param name="span">Total span</param>
        /// <param name="numberOfDivisions">Number of major divisions on the relative frequency plot</param>
        /// <returns>Returns relative frequency value as string</returns>
        public RelativeFrequencyValueFormatter(double centerFrequency, double span, int numberOfDivisions)
        {
            // With the default three decimal places, the format becomes "F3".
            Init(DefaultDecimalPlaces, centerFrequency, span, numberOfDivisions);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelativeFrequencyValueFormatter"/> class. 
        /// </summary>
        /// <param name="decimalPlaces">Decimal places</param>
        /// <param name="centerFrequency">center frequency.</param>
        /// <param name="span">Total span</param>
        /// <param name="numberOfDivisions">Number of major divisions on the relative frequency plot</param>
        /// <returns>Returns relative frequency value as string</returns>
        public RelativeFrequencyValueFormatter(int decimalPlaces, double centerFrequency, double span, int numberOfDivisions)
        {
            Init(decimalPlaces, centerFrequency, span, numberOfDivisions);
        }
        #endregion  Constructors 

        #region Public Properties

        /// <summary>
        /// Gets the Base SI unit symbol.
        /// </summary>
        public string BaseSIUnitSymbol
        {
            get
            {
                return _baseSIUnitSymbol;
            }

            private set
            {
                _baseSIUnitSymbol = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Converts the absolute frequency to the relative frequency.
        /// </summary>
        /// <typeparam name="TData">Data type of the given absolute frequency.</typeparam>
        /// <param name="absoluteFreq">absolute frequency.</param>
        /// <returns></returns>
        public double ConvertAbsoluteFreqToRelativeFreq<TData>(TData absoluteFreq)
        {
            // Relative frequency is offset from the center. For example, with a 1 GHz center,
            // 1.002 GHz becomes 2 MHz, and values below the center come out negative.
            return Convert.ToDouble(absoluteFreq) - _centerFrequency;
        }

        /// <summary>
        /// Converts the relative frequency to the absolute frequency.
        /// </summary>
        /// <typeparam name="TData">Data type of the given relative frequency.</typeparam>
        /// <param name="relativeFreq">Relative frequency.</param>
        /// <returns></returns>
        public double ConvertRelativeFreqToAbsoluteFreq<TData>(TData relativeFreq)
        {
            return Convert.ToDouble(relativeFreq) + _centerFrequency;
        }

        /// <summary>
        /// Parse a string into an data of the specified type.
        /// </summary>
        /// <typeparam name="TData">The type of the object to convert the string into.</typeparam>
        /// <param name="value">The string to convert.</param>
        /// <param name="args">
        /// A <see cref="ValuePresenterArgs"/> that contains extra information
        /// such as CultureInfo.
        /// </param>
        /// <returns>
        /// On success, this method returns the data value of the specified type.  On
        /// failure, it throws an exception.
        /// </returns>
        public override TData Parse<TData>(string value, ValuePresenterArgs args)
        {
            // Always returns default(TData) without parsing the string.
            return default(TData);
        }

        /// <summary>
        ///  Tries to parse the string value into an object defined as the specified type.
        /// </summary>
        /// <typeparam name="TData">The type of the data to attempt convert the string to.</typeparam>
        /// <param name="value">The string to try to convert.</param>
        /// <param name="args">
        /// A <see cref="ValuePresenterArgs"/> that contains extra information
        /// such as CultureInfo.
        /// </param>
        /// <param name="parsedValue">
        /// Is set to the converted string if the conversion was successful.
        /// </param>
        /// <returns>
        /// True if the string could be parsed into the given type and false otherwise.
        /// </returns>
        public override bool TryParse<TData>(string value, ValuePresenterArgs args, out TData parsedValue)
        {
            // Always reports success and outputs default(TData).
            parsedValue = default(TData);
            return true;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Converts the specified value to a string, using the 
        /// plot properties such as the culture and format string to
        /// format the data value.
        /// </summary>
        /// <typeparam name="TData">The type of the value object to format.</typeparam>
        /// <param name="value">The data value to format.</param>
        /// <param name="args">
        /// A <see cref="ValuePresenterArgs"/> that contains extra information
        /// such as CultureInfo.
        /// </param>
        /// <returns>
        /// Returns a string version of the given data.
        /// </returns>
        protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            // Offsets the value from the center, then scales it by the SI unit picked in
            // UpdateBaseSIUnitSymbol. Example: with a 1 GHz center, a factor of 1e6 and "F3",
            // 1.0025 GHz gives 2.5 and formats as "2.500" before the trailing zeros are removed.
            // The unit symbol is not appended here; it is exposed through BaseSIUnitSymbol.
            double formattedFrequency = (Convert.ToDouble(value) - _centerFrequency) / _baseSIUnitFactor;
            var formattedString = formattedFrequency.ToString(_format);
            SIFormatUtility.RemoveTrailingZerosFromFormattedNumericValue(ref formattedString);
            return formattedString;
        }

        /// <summary>
        /// When overridden in a derived class, creates a new instance of the 
        /// <see cref="RelativeFrequencyValueFormatter"/> class.
        /// </summary>
        /// <returns>The new instance.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // The clone is rebuilt from the stored constructor inputs, so the unit and format are
            // recomputed the same way.
            return new RelativeFrequencyValueFormatter(_decimalPlaces, _centerFrequency, _span, _numberOfDivisions);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Update the Base SI unit by calculating the frequency per division
        /// </summary>
        private void UpdateBaseSIUnitSymbol()
        {
            // The SI unit is chosen from span/(divisions−1). For example, a 10 MHz span over 11
            // divisions gives 1 MHz. If numberOfDivisions is 1, this divides by zero and gives
            // infinity (or NaN when the span is zero).
            var frequencyPerDivision = _span / (_numberOfDivisions - 1);
            BaseSIUnitSymbol = SIFormatUtility.GetSISymbol(frequencyPerDivision);
            _baseSIUnitFactor = SIFormatUtility.GetFactorOfSISymbol(BaseSIUnitSymbol);
        }

        private void Init(int decimalPlaces, double centerFrequency, double span, int numberOfDivisions)
        {
            _decimalPlaces = decimalPlaces;
            _centerFrequency = centerFrequency;
            _span = span;
            _numberOfDivisions = numberOfDivisions;
            // This must run after _span and _numberOfDivisions are assigned, because it reads
            // both.
            UpdateBaseSIUnitSymbol();
            _format = "F" + decimalPlaces;
        }

        #endregion Private Methods

        #region Fields

        /// <summary>
        /// Default number of decimal places to round off the relative frequency value.
        /// </summary>
        private const int DefaultDecimalPlaces = 3;

        /// <summary>
        /// Storage for Number of decimal digits for rounding off the relative frequency.
        /// </summary>
        private int _decimalPlaces;

        /// <summary>
        /// Storage for center frequency
        /// </summary>
        private double _centerFrequency;

        /// <summary>
        /// Storage for total Span
        /// </summary>
        private double _span;

        /// <summary>
        /// Storage for Number of major divisions on the relative frequency plot.
        /// </summary>
        private int _numberOfDivisions;

        /// <summary>
        /// Storage for Base SI unit symbol
        /// </summary>
        private string _baseSIUnitSymbol;

        /// <summary>
        /// Storage for Base SI unit factor
        /// </summary>
        private double _baseSIUnitFactor;

        /// <summary>
        /// Storage for the default format of the relative frequency.
        /// </summary>
        private string _format;

        #endregion Fields
    }
}
