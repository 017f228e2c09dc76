// Stand-in for the host framework's observer of attribute sources being added and removed.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Is told when an attribute source manager adds or removes attribute sources.
    /// </summary>
    public interface IAttributeSourceObserver
    {
        /// <summary>
        /// Called after sources were added to or removed from the model.
        /// </summary>
        void OnAttributeSourcesChanged(IEnumerable<IAttributeSource> addedSources, IEnumerable<IAttributeSource> removedSources);
    }
}
