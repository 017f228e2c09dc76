// Stand-in for the host framework's cancellable acquisition contract.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Instrument operations whose running acquisition the host can cancel.
    /// </summary>
    /// <typeparam name="TMemento">The instrument memento type.</typeparam>
    /// <typeparam name="TDriverOperations">The driver operations type.</typeparam>
    public interface ITriggeredInstrumentOperations<TMemento, TDriverOperations> : IInstrumentOperations<TMemento, TDriverOperations>
        where TDriverOperations : IDriverOperations
    {
        /// <summary>
        /// Cancels the running acquisition.
        /// </summary>
        void Cancel();
    }
}
