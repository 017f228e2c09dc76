// Stand-in for the host framework's instrument view model contract.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The view model of an instrument panel.
    /// </summary>
    public interface IInstrumentViewModel : IViewModelAttributeActionAggregator
    {
        /// <summary>
        /// Gets the instrument.
        /// </summary>
        IInstrument Instrument { get; }

        /// <summary>
        /// Gets a value indicating whether the panel's controls accept input.
        /// </summary>
        bool InstrumentControlsEnabled { get; }

        /// <summary>
        /// Registers an observer of the instrument's life cycle.
        /// </summary>
        void AddStateObserver(IInstrumentStateObserver observer);

        /// <summary>
        /// Unregisters an observer of the instrument's life cycle.
        /// </summary>
        void RemoveStateObserver(IInstrumentStateObserver observer);

        /// <summary>
        /// Registers an observer told when the view model is finalized.
        /// </summary>
        void AddFinalizeObserver(IFinalizeViewModelObserver observer);

        /// <summary>
        /// Creates the view of the instrument, of one of the types the instrument supports.
        /// </summary>
        IInstrumentView CreateInstrumentView(ViewType viewType);
    }
}
