/*
 * A strategy with one call that returns a ValuePresenter.
 */
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IValuePresenterStrategy
    {
        ValuePresenter GetValuePresenter();
    }
}
