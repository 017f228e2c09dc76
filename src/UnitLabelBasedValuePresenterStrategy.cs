using System;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// This class is used to determine which value presenter to use based on the Y Axis unit label.
    /// </summary>
    public class UnitLabelBasedValuePresenterStrategy : IValuePresenterStrategy
    {
        /// <summary>
        /// Creates a new instance of <see cref="UnitLabelBasedValuePresenterStrategy"/>
        /// </summary>
        /// <param name="unitLabelDelegate">A <see cref="Func{TResult}"/> delegate
        /// returning the unit label.</param>
        public UnitLabelBasedValuePresenterStrategy(Func<string> unitLabelDelegate)
        {
            _getUnitLabelDelegate = unitLabelDelegate;
        }

        /// <inheritdoc/>
        public ValuePresenter GetValuePresenter()
        {
            // The label is read on every call rather than cached, so the presenter follows unit
            // changes made after construction. The match is case-sensitive and prefix-only: "dBm"
            // and "dBc" pick the decibel presenter, while "DB" or " dBm" fall back to the default
            // formatter.
            return GetUnitLabel().StartsWith("dB") ? _dbUnitsYAxisValuePresenter : _defaultYAxisValueFormatter;
        }

        /// <summary>
        /// Returns the unit label for the Y axis.
        /// </summary>
        private string GetUnitLabel()
        {
            // The delegate is invoked without a null check, so a null delegate or a null label
            // surfaces here as an exception.
            return _getUnitLabelDelegate.Invoke();
        }

        private readonly Func<string> _getUnitLabelDelegate;

        /// <summary>
        /// Both presenters are built once per strategy instance and reused for every call.
        /// </summary>
        private readonly GeneralValueFormatter _defaultYAxisValueFormatter = AxisValueFormatterFactory.CreateDefaultValueFormatter;

        private readonly ValuePresenter _dbUnitsYAxisValuePresenter = AxisValueFormatterFactory.CreateDbUnitsValuePresenter();
    }
}
