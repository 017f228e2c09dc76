using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using System;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Formats time-axis labels as seconds in SI notation with three decimal places.
    /// </summary>
    internal sealed class RelativeTimeValueFormatter : GeneralValueFormatter
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the GeneralValueFormatter for the relative time
        /// </summary>
        public RelativeTimeValueFormatter(): base(DefaultFormat)
        {
        }
        #endregion

        #region Public Methods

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

        #endregion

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
            if (value is DateTime dateTime)
            {
                // A DateTime is treated as an offset from DateTime.MinValue, so a value 0.0015 s
                // past MinValue is formatted from 0.0015 seconds.
                return SIFormatUtility.FormatToSINotationWithSISymbol(DecimalPlaces, (dateTime - DateTime.MinValue).TotalSeconds);
            }
            if (value is PrecisionDateTime dateTimePrecision)
            {
                // A PrecisionDateTime is treated as an offset from PrecisionDateTime.MinValue, in
                // the same way as DateTime.
                return SIFormatUtility.FormatToSINotationWithSISymbol(DecimalPlaces, (dateTimePrecision - PrecisionDateTime.MinValue).TotalSeconds);
            }
            // change format
            var formattedString = base.FormatCore(value, args);
            // Other types are formatted by the base class using DefaultFormat first, and that
            // string is then passed to the SI formatter.
            return SIFormatUtility.FormatToSINotationWithSISymbol(DecimalPlaces, formattedString);
        }

        /// <summary>
        /// When overridden in a derived class, creates a new instance of the 
        /// <see cref="RelativeTimeValueFormatter"/> class.
        /// </summary>
        /// <returns>The new instance.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // The clone needs no state copied, because the format and decimal places are
            // constants.
            return new RelativeTimeValueFormatter();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Storage for default format
        /// </summary>
        private const string DefaultFormat = "mm.ss.ffffff";

        /// <summary>
        /// Storage for the default decimal places
        /// </summary>
        private const int DecimalPlaces = 3;
        #endregion
    }
}
