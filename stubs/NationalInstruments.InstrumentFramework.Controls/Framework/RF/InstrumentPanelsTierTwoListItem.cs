// Stand-in for the host framework's tier-two list entry that shows settings.
namespace NationalInstruments.InstrumentFramework.RF
{
    /// <summary>
    /// A tier-two list entry whose settings are built on demand.
    /// </summary>
    public sealed class InstrumentPanelsTierTwoListItem : IInstrumentPanelsTierTwoListItem
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public InstrumentPanelsTierTwoListItem(string displayName, string uniqueIdentifier, ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator, ViewModelAttributeListCreatorDelegate secondTierViewModelAttributeListCreator, bool usesSecondTier)
        {
            this.DisplayName = displayName;
            this.UniqueIdentifier = uniqueIdentifier;
            this.ViewModelAttributeListCreator = viewModelAttributeListCreator;
            this.SecondTierViewModelAttributeListCreator = secondTierViewModelAttributeListCreator;
            this.UsesSecondTier = usesSecondTier;
        }

        /// <summary>
        /// Gets the text of the entry.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the identifier tier-one headers use to select the entry.
        /// </summary>
        public string UniqueIdentifier { get; }

        /// <summary>
        /// Gets the creator of the entry's settings.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate ViewModelAttributeListCreator { get; }

        /// <summary>
        /// Gets the creator of the second-tier settings; null when there are none.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate SecondTierViewModelAttributeListCreator { get; }

        /// <summary>
        /// Gets a value indicating whether the entry opens a second tier.
        /// </summary>
        public bool UsesSecondTier { get; }
    }
}
