// Stand-in for the host framework's factory of group view-model attributes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates group view-model attributes.
    /// </summary>
    public static class ViewModelAttributeFactory
    {
        /// <summary>
        /// Creates an empty group.
        /// </summary>
        public static IGroupViewModelAttribute CreateGroupViewModelAttribute(string name, bool groupSet, bool isGroup, IGroupViewModelAttribute parent)
        {
            return new GroupViewModelAttribute(name, groupSet, isGroup, parent, new HelpSource());
        }

        /// <summary>
        /// Creates an empty group with its help.
        /// </summary>
        public static IGroupViewModelAttribute CreateGroupViewModelAttribute(string name, bool groupSet, bool isGroup, IGroupViewModelAttribute group, IHelpSource helpSource)
        {
            return new GroupViewModelAttribute(name, groupSet, isGroup, group, helpSource);
        }
    }
}
