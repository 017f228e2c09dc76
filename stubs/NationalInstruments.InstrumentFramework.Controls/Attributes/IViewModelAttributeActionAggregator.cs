// Stand-in for the host framework's holder of view-model attribute action lists.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Holds the action lists that are told about attribute changes.
    /// </summary>
    public interface IViewModelAttributeActionAggregator
    {
        /// <summary>
        /// Adds an action list.
        /// </summary>
        void AddAttributeActionList(IViewModelAttributeActionList actionList);

        /// <summary>
        /// Removes an action list.
        /// </summary>
        void RemoveAttributeActionList(IViewModelAttributeActionList actionList);
    }
}
