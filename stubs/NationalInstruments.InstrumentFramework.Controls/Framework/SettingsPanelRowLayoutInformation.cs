// Stand-in for the host framework's layout of a settings panel row.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Styles of a settings panel row and of its cells.
    /// </summary>
    public sealed class SettingsPanelRowLayoutInformation
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public SettingsPanelRowLayoutInformation(Style rowStyle, Style[] cellStyles)
        {
            this.RowStyle = rowStyle;
            this.CellStyles = cellStyles;
        }

        /// <summary>
        /// Gets the style of the row.
        /// </summary>
        public Style RowStyle { get; }

        /// <summary>
        /// Gets the styles of the cells, in order.
        /// </summary>
        public IReadOnlyList<Style> CellStyles { get; }
    }
}
