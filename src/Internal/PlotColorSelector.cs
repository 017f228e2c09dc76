using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Wraps logic that handles plot colors. The main purpose of this class is to make testing easier and extract more precise logic out of plot view model.
    /// </summary>
    internal sealed class PlotColorSelector
    {
        /// <summary>
        /// The palette in order, starting just after the primary colour and wrapping around, with
        /// the primary colour left out.
        /// </summary>
        private readonly IEnumerable<Color> _secondaryPlotColors;

        public PlotColorSelector(int primaryPlotColorIndex, IEnumerable<Color> plotColors)
        {
            // The modulo wraps an index that is too large. For example, index 7 with 5 colours
            // selects colour 2. A negative index gives a negative remainder, and an empty palette
            // throws DivideByZeroException.
            var safePrimaryPlotColorIndex = primaryPlotColorIndex % plotColors.Count();
            PrimaryPlotColor = plotColors.ElementAt(safePrimaryPlotColorIndex);
            _secondaryPlotColors = ExcludePrimaryPlotColorFromOrderedPlotColors(safePrimaryPlotColorIndex, plotColors);
        }

        public Color PrimaryPlotColor { get; }

        public SolidColorBrush GetPlotSolidColorBrushWithAnnotationOpacityAt(int index, float annotationOpacity)
        {
            var plotColor = GetColorAt(index);
            // Color is a struct, so setting the alpha changes only this local copy and leaves the
            // palette untouched.
            plotColor.ScA = annotationOpacity;
            return plotColor.CreateFrozenSolidColorBrush();
        }

        /// <summary>
        ///  Returns the first plot color following <see cref="PrimaryPlotColor"/> as solid color brush.
        /// </summary>
        /// <returns>Returns first <see cref="SolidColorBrush"/>.</returns>
        public SolidColorBrush GetPlotSolidColorBrush() => GetColorAt(0).CreateFrozenSolidColorBrush();

        public IEnumerable<SolidColorBrush> GetListOfPlotSolidColorBrushes(int count)
        {
            var listOfSolidColorBrushes = new List<SolidColorBrush>();

            for (var i = 0; i < count; i++)
            {
                var color = GetColorAt(i);
                listOfSolidColorBrushes.Add(color.CreateFrozenSolidColorBrush());
            }

            return listOfSolidColorBrushes;
        }

        private Color GetColorAt(int index)
        {
            // The modulo cycles through the secondary colours. With a single-colour palette the
            // secondary list is empty, and this throws DivideByZeroException.
            var safeIndex = index % _secondaryPlotColors.Count();
            return _secondaryPlotColors.ElementAt(safeIndex);
        }

        private IEnumerable<Color> ExcludePrimaryPlotColorFromOrderedPlotColors(int primaryPlotColorIndex, IEnumerable<Color> plotColors)
        {
            // For example, with colours A,B,C,D,E and primary index 2, this gives D,E,A,B.
            return plotColors.Skip(primaryPlotColorIndex + 1).Concat(plotColors.Take(primaryPlotColorIndex));
        }
    }
}
