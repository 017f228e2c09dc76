// Stand-in for the host framework's builder of tier-one settings panels.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using System.Windows;
    using NationalInstruments.InstrumentFramework.RF;

    /// <summary>
    /// Builds a tier-one settings panel out of sections, blocks and rows; disposing what an Add method returns closes that part.
    /// </summary>
    public interface ISettingsPanelViewModelAttributeBuilder : IViewModelAttributeBuilder
    {
        /// <summary>
        /// Gets the strategy that applies attribute changes.
        /// </summary>
        IAttributeUpdateStrategy AttributeUpdater { get; }

        /// <summary>
        /// Gets the group that receives the items added now.
        /// </summary>
        IGroupViewModelAttribute Parent { get; }

        /// <summary>
        /// Opens a section.
        /// </summary>
        IDisposable AddSection(string name);

        /// <summary>
        /// Opens a section with a custom header.
        /// </summary>
        IDisposable AddSection(string name, FrameworkElement headerContent);

        /// <summary>
        /// Opens a section that links to a tier-two entry.
        /// </summary>
        IDisposable AddSection(string name, SettingsPanelGroupTierTwoInformation tierTwoInformation, FrameworkElement headerContent);

        /// <summary>
        /// Opens a block of items.
        /// </summary>
        IDisposable AddBlock();

        /// <summary>
        /// Opens a row with the layout.
        /// </summary>
        IDisposable AddRow(SettingsPanelRowLayoutInformation rowLayoutInformation);

        /// <summary>
        /// Opens a row with the layout that links to a tier-two entry.
        /// </summary>
        IDisposable AddRow(SettingsPanelRowLayoutInformation rowLayoutInformation, SettingsPanelGroupTierTwoInformation tierTwoInformation);
    }
}
