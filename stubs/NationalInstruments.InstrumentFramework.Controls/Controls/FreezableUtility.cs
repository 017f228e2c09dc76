// Stand-in for the host framework's helpers for frozen brushes.
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Creates frozen, and so shareable, freezables.
    /// </summary>
    public static class FreezableUtility
    {
        /// <summary>
        /// Creates a frozen solid brush of the color.
        /// </summary>
        public static SolidColorBrush CreateFrozenSolidColorBrush(this Color color)
        {
            var brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
