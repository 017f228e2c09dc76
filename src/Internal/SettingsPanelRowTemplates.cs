/*
 * Supplies the layout for a settings panel sub-section header row, built from two styles fetched
 * from the RFSigAn resources. Each piece is created lazily, so no resource lookup happens until
 * the property is first read.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Settings panel row template resources.
    /// </summary>
    internal sealed class SettingsPanelRowTemplates
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public SettingsPanelRowTemplates()
        {
        }
        #endregion

        #region Static properties

        /// <summary>
        /// Gets the layout information of a settings panel sub-section header row.
        /// </summary>
        public static SettingsPanelRowLayoutInformation SubSectionHeaderRowLayoutInformation { get { return _lazySubSectionHeaderRowLayoutInformation.Value; } }
        #endregion

        #region Private members
        /// <summary>
        /// The resource lookup and the cast to Style run on the first Value access, not when the
        /// class is loaded.
        /// </summary>
        private static readonly Lazy<Style> _lazySubSectionHeaderItemsControlStyle =
            new Lazy<Style>(() => (Style)RFSigAnResources.GetReference()["SettingsPanelSubSectionHeaderItemsControlStyle"]);

        private static readonly Lazy<Style> _lazySubSectionHeaderCellStyle =
            new Lazy<Style>(() => (Style)RFSigAnResources.GetReference()["SettingsPanelSubSectionHeaderCellStyle"]);

        /// <summary>
        /// Reading this value forces both style lazies above, and passes the cell style as a
        /// one-element array.
        /// </summary>
        private static readonly Lazy<SettingsPanelRowLayoutInformation> _lazySubSectionHeaderRowLayoutInformation =
           new Lazy<SettingsPanelRowLayoutInformation>(() => new SettingsPanelRowLayoutInformation(_lazySubSectionHeaderItemsControlStyle.Value, new[] { _lazySubSectionHeaderCellStyle.Value }));
        #endregion
    }
}
