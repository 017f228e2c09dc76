// Stand-in for the host framework's link from a tier-one row or section to a tier-two entry.
namespace NationalInstruments.InstrumentFramework.RF
{
    /// <summary>
    /// Names the tier-two group and entry a tier-one element opens.
    /// </summary>
    public sealed class SettingsPanelGroupTierTwoInformation
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public SettingsPanelGroupTierTwoInformation(string tierTwoGroupIdentifier, string tierTwoSelectedItemUniqueIdentifier, HelpSource helpSource)
        {
            this.TierTwoGroupIdentifier = tierTwoGroupIdentifier;
            this.TierTwoSelectedItemUniqueIdentifier = tierTwoSelectedItemUniqueIdentifier;
            this.HelpSource = helpSource;
        }

        /// <summary>
        /// Gets the key of the tier-two group.
        /// </summary>
        public string TierTwoGroupIdentifier { get; }

        /// <summary>
        /// Gets the identifier of the entry selected in the group.
        /// </summary>
        public string TierTwoSelectedItemUniqueIdentifier { get; }

        /// <summary>
        /// Gets the help of the element; null when none was given.
        /// </summary>
        public HelpSource HelpSource { get; }
    }
}
