// Stand-in for the host framework's provider of view-model attribute action lists.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates the action lists that keep a view up to date with its attributes.
    /// </summary>
    public interface IViewModelAttributeActionListProvider
    {
        /// <summary>
        /// Creates the action lists.
        /// </summary>
        IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists();
    }
}
