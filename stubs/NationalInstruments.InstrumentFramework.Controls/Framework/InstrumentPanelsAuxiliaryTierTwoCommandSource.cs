// Stand-in for the host framework's link from a button to a tier-two panel.
namespace NationalInstruments.InstrumentFramework
{
    using System.Windows.Input;

    /// <summary>
    /// A button that opens a tier-two panel.
    /// </summary>
    public sealed class InstrumentPanelsAuxiliaryTierTwoCommandSource
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public InstrumentPanelsAuxiliaryTierTwoCommandSource(ICommandSource commandSource, string tierTwoGroupIdentifier, string tierTwoSelectedItemUniqueIdentifier)
        {
            this.CommandSource = commandSource;
            this.TierTwoGroupIdentifier = tierTwoGroupIdentifier;
            this.TierTwoSelectedItemUniqueIdentifier = tierTwoSelectedItemUniqueIdentifier;
        }

        /// <summary>
        /// Gets the button.
        /// </summary>
        public ICommandSource CommandSource { get; }

        /// <summary>
        /// Gets the key of the tier-two group it opens.
        /// </summary>
        public string TierTwoGroupIdentifier { get; }

        /// <summary>
        /// Gets the entry selected when the panel opens.
        /// </summary>
        public string TierTwoSelectedItemUniqueIdentifier { get; }
    }
}
