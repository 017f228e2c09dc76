// Stand-in for the host framework's instrument operations contract.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;

    /// <summary>
    /// What the host asks of an instrument's operations during its update and acquisition cycle.
    /// </summary>
    /// <typeparam name="TMemento">The instrument memento type.</typeparam>
    /// <typeparam name="TDriverOperations">The driver operations type.</typeparam>
    public interface IInstrumentOperations<TMemento, TDriverOperations>
        where TDriverOperations : IDriverOperations
    {
        /// <summary>
        /// Gets the driver operations.
        /// </summary>
        TDriverOperations DriverOperations { get; }

        /// <summary>
        /// Applies changed attributes of the memento to the hardware.
        /// </summary>
        void UpdateInstrumentConfiguration(TMemento instrumentMemento, IUpdateInformation updateInformation);

        /// <summary>
        /// Applies attributes that take effect while acquiring.
        /// </summary>
        void UpdateImmediateAttributes(TMemento instrumentMemento, IEnumerable<IAttribute> changedImmediateDriverAttributes);

        /// <summary>
        /// Reads the configuration back from the hardware.
        /// </summary>
        void QueryConfiguration(TMemento instrumentMemento);

        /// <summary>
        /// Starts acquiring.
        /// </summary>
        void Start(TMemento instrumentMemento);

        /// <summary>
        /// Stops acquiring.
        /// </summary>
        void Stop(TMemento instrumentMemento);

        /// <summary>
        /// Releases the hardware.
        /// </summary>
        void Close(TMemento instrumentMemento);
    }
}
