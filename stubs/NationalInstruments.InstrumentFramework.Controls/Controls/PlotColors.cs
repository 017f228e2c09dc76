// Stand-in for the host framework's palette of plot colors.
using System.Collections.Generic;
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// The colors given to plots and measurements, in the order they are handed out.
    /// </summary>
    public static class PlotColors
    {
        /// <summary>
        /// Gets the plot colors.
        /// </summary>
        public static IList<Color> PlotColorList { get; } = new List<Color>
        {
            Colors.Gold,
            Colors.DeepSkyBlue,
            Colors.LimeGreen,
            Colors.OrangeRed,
            Colors.Violet,
            Colors.Cyan,
            Colors.Orange,
            Colors.White
        }.AsReadOnly();
    }
}
