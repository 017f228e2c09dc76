// Stand-in for the host framework's factory of tier-two list entries.
namespace NationalInstruments.InstrumentFramework.RF
{
    /// <summary>
    /// Creates tier-two list entries.
    /// </summary>
    public static class InstrumentPanelsTierTwoListItemFactory
    {
        /// <summary>
        /// Creates an entry whose settings come from the creator.
        /// </summary>
        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoListItem(string displayName, string uniqueIdentifier, ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator)
        {
            return new InstrumentPanelsTierTwoListItem(displayName, uniqueIdentifier, viewModelAttributeListCreator, null, false);
        }

        /// <summary>
        /// Creates an entry with first-tier and second-tier settings.
        /// </summary>
        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoListItem(string displayName, string uniqueIdentifier, ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator, ViewModelAttributeListCreatorDelegate secondTierViewModelAttributeListCreator, bool usesSecondTier)
        {
            return new InstrumentPanelsTierTwoListItem(displayName, uniqueIdentifier, viewModelAttributeListCreator, secondTierViewModelAttributeListCreator, usesSecondTier);
        }

        /// <summary>
        /// Creates a separator.
        /// </summary>
        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoSeparator()
        {
            return new InstrumentPanelsTierTwoSeparator();
        }
    }
}
