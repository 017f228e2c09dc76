// Stand-in for the host framework's factory of tier-two links.
namespace NationalInstruments.InstrumentFramework.RF
{
    /// <summary>
    /// Creates <see cref="SettingsPanelGroupTierTwoInformation"/> objects.
    /// </summary>
    public static class SettingsPanelGroupTierTwoInformationFactory
    {
        /// <summary>
        /// Creates a link to an entry of a tier-two group.
        /// </summary>
        public static SettingsPanelGroupTierTwoInformation CreateSettingsPanelTierTwoInformation(string tierTwoGroupIdentifier, string tierTwoSelectedItemUniqueIdentifier)
        {
            return new SettingsPanelGroupTierTwoInformation(tierTwoGroupIdentifier, tierTwoSelectedItemUniqueIdentifier, null);
        }

        /// <summary>
        /// Creates a link to an entry of a tier-two group with help.
        /// </summary>
        public static SettingsPanelGroupTierTwoInformation CreateSettingsPanelTierTwoInformation(string tierTwoGroupIdentifier, string tierTwoSelectedItemUniqueIdentifier, HelpSource helpSource)
        {
            return new SettingsPanelGroupTierTwoInformation(tierTwoGroupIdentifier, tierTwoSelectedItemUniqueIdentifier, helpSource);
        }
    }
}
