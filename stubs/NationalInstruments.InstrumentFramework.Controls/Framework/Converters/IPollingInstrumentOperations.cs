// Stand-in for the host framework's polled acquisition contract.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Instrument operations the host polls while the instrument runs.
    /// </summary>
    /// <typeparam name="TMemento">The instrument memento type.</typeparam>
    /// <typeparam name="TDriverOperations">The driver operations type.</typeparam>
    public interface IPollingInstrumentOperations<TMemento, TDriverOperations> : IInstrumentOperations<TMemento, TDriverOperations>
        where TDriverOperations : IDriverOperations
    {
        /// <summary>
        /// Gets the time between two polls, in milliseconds.
        /// </summary>
        double GetPollInterval(TMemento instrumentMemento);

        /// <summary>
        /// Runs one poll.
        /// </summary>
        void Execute(TMemento instrumentMemento);
    }
}
