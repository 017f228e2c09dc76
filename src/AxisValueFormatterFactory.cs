namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using NationalInstruments.Controls;
    using NationalInstruments.Controls.Primitives;
    using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

    /// <summary>
    /// Factory for creating axis value formatters
    /// For performance, it's important to use the same instance of a value formatter whenever possible.
    /// ValueFormatters must be thread-safe.
    /// </summary>
    public static class AxisValueFormatterFactory
    {
        /// <summary>
        /// Default value formatter; none is provided, so this is null.
        /// </summary>
        public static GeneralValueFormatter CreateDefaultValueFormatter
        {
            // Always returns null, so callers must handle a missing formatter.
            get { return null; }
        }

        /// <summary>
        /// Returns a value presenter that formats values for <see cref="Units.Db"/>
        /// </summary>
        public static ValuePresenter CreateDbUnitsValuePresenter()
        {
            // "F2" is fixed-point with two decimals; for example 3.14159 is shown as "3.14".
            return new MinimumWidthValuePresenter("F2");
        }

        /// <summary>
        /// Returns a value presenter that formats values for <see cref="Units.Degree"/>
        /// </summary>
        public static ValuePresenter CreateDegreeUnitsValuePresenter()
        {
            // "G5" keeps at most five significant digits; for example 123.4567 is shown as
            // "123.46".
            return new MinimumWidthValuePresenter("G5");
        }

        /// <summary>
        /// Returns a value presenter that formats values for <see cref="Units.Percentage"/>
        /// </summary>
        public static ValuePresenter CreatePercentageValuePresenter()
        {
            return new MinimumWidthValuePresenter("G5");
        }

        /// <summary>
        /// Returns a value formatter that formats values with the given format
        /// </summary>
        public static GeneralValueFormatter CreateGeneralValueFormatter(string format)
        {
            return new GeneralValueFormatter() { Format = format };
        }

        /// <summary>
        /// Generates a value formatter that formats SI units. The formatter must be thread-safe; its state is immutable.
        /// </summary>
        public static ValueFormatter CreateSIValueFormatter()
        {
            // A new instance is created on every call; callers should cache it and reuse it, as
            // the type's remarks ask.
            return new AxisSIValueFormatter();
        }

        /// <summary>
        /// Generates a value formatter that formats SI units. The formatter must be thread-safe; its state is immutable.
        /// </summary>
        public static ValueFormatter CreateSIValueFormatter(int decimalPlaces, bool enforceMinimumWidth)
        {
            return new AxisSIValueFormatter(decimalPlaces, enforceMinimumWidth);
        }
    }
}
