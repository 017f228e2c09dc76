// Stand-in for the host framework's description of a tier-two panel.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.RF;

    /// <summary>
    /// The entries and layout of one tier-two panel.
    /// </summary>
    public sealed class InstrumentPanelsTierTwoHostInformation
    {
        /// <summary>
        /// Initializes a panel that may be opened more than once.
        /// </summary>
        public InstrumentPanelsTierTwoHostInformation(IEnumerable<IInstrumentPanelsTierTwoListItem> tierTwoListItems, InstrumentPanelsTierTwoMode mode, string hostResourceKey, object header, double preferredWidth, double minimumWidth, object footer)
            : this(tierTwoListItems, false, mode, hostResourceKey, header, preferredWidth, minimumWidth, footer)
        {
        }

        /// <summary>
        /// Initializes a panel; a width of -2 leaves the width to the host.
        /// </summary>
        public InstrumentPanelsTierTwoHostInformation(IEnumerable<IInstrumentPanelsTierTwoListItem> tierTwoListItems, bool isSingleton, InstrumentPanelsTierTwoMode mode, string hostResourceKey, object header = null, double preferredWidth = -2, double minimumWidth = -2, object footer = null)
        {
            this.TierTwoListItems = tierTwoListItems;
            this.IsSingleton = isSingleton;
            this.Mode = mode;
            this.HostResourceKey = hostResourceKey;
            this.Header = header;
            this.PreferredWidth = preferredWidth;
            this.MinimumWidth = minimumWidth;
            this.Footer = footer;
        }

        /// <summary>
        /// Gets the entries of the panel.
        /// </summary>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> TierTwoListItems { get; }

        /// <summary>
        /// Gets a value indicating whether only one such panel may be open.
        /// </summary>
        public bool IsSingleton { get; }

        /// <summary>
        /// Gets what the panel shows.
        /// </summary>
        public InstrumentPanelsTierTwoMode Mode { get; }

        /// <summary>
        /// Gets the key of the panel's title.
        /// </summary>
        public string HostResourceKey { get; }

        /// <summary>
        /// Gets the content above the entries; null for none.
        /// </summary>
        public object Header { get; }

        /// <summary>
        /// Gets the preferred width.
        /// </summary>
        public double PreferredWidth { get; }

        /// <summary>
        /// Gets the minimum width.
        /// </summary>
        public double MinimumWidth { get; }

        /// <summary>
        /// Gets the content below the entries; null for none.
        /// </summary>
        public object Footer { get; }
    }
}
