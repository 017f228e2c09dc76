using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Supplies a value presenter fixed at construction.
    /// </summary>
    public class DefaultValuePresenterStrategy : IValuePresenterStrategy
    {
        private readonly ValuePresenter _valuePresenter;

        /// <summary>
        /// Creates a strategy that always supplies the given presenter.
        /// </summary>
        /// <param name="valuePresenter">The presenter to supply.</param>
        public DefaultValuePresenterStrategy(ValuePresenter valuePresenter)
        {
            _valuePresenter = valuePresenter;
        }

        /// <summary>
        /// Returns the same presenter every call, including null if null was given.
        /// </summary>
        public ValuePresenter GetValuePresenter()
        {
            return _valuePresenter;
        }
    }
}
