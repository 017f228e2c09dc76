// Stand-in for the host framework's contract of managers that add and remove attribute sources.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Queues attribute sources to add or remove and applies the queues to the instrument's mementos when the host asks.
    /// </summary>
    public interface IAttributeSourceManager
    {
        /// <summary>
        /// Hands over the memento the user edits and the memento the driver is configured from.
        /// </summary>
        void AttachMementos(IInstrumentMemento modelMemento, IInstrumentMemento driverMemento);

        /// <summary>
        /// Applies the queued additions and removals and tells the manager's observers.
        /// </summary>
        void UpdateAttributeSources();

        /// <summary>
        /// Applies the queued additions and returns the sources added to the model memento.
        /// </summary>
        IEnumerable<IAttributeSource> HandleAddedAttributeSources();

        /// <summary>
        /// Applies the queued removals and returns the sources removed from the model memento.
        /// </summary>
        IEnumerable<IAttributeSource> HandleRemovedAttributeSources();

        /// <summary>
        /// Queues the removal of every source.
        /// </summary>
        void RemoveAllSources();

        /// <summary>
        /// Queues a source described by a loaded configuration.
        /// </summary>
        void AddAttributeSource(IConfigurationLexicon lexicon, JObject configuration);

        /// <summary>
        /// Drops the queued additions and removals.
        /// </summary>
        void ClearAddAndRemoveQueue();
    }
}
