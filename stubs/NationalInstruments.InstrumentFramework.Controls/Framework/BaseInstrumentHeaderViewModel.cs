// Stand-in for the host framework's base of instrument header view models.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Base of the view model shown in an instrument panel's header.
    /// </summary>
    public abstract class BaseInstrumentHeaderViewModel : BaseViewModel
    {
        /// <summary>
        /// Initializes a new instance for the instrument view model.
        /// </summary>
        protected BaseInstrumentHeaderViewModel(IInstrumentViewModel instrumentViewModel)
        {
            this.InstrumentViewModel = instrumentViewModel;
        }

        /// <summary>
        /// Gets the view model of the instrument.
        /// </summary>
        protected IInstrumentViewModel InstrumentViewModel { get; }
    }
}
