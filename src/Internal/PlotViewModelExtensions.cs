/*
 * Checks whether a plot view model's renderer matches an expected PlotType. TryGetPlotType maps
 * line renderers to Line, bar renderers to Bar and any renderer group to LineAndPoint. Any other
 * renderer is unrecognised, and ValidatePlotType then returns true, so only a recognised but
 * different type fails. For example, an area renderer passes for every type, while a bar renderer
 * checked against Line fails.
 */
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal static class PlotViewModelExtensions
    {
        public static bool ValidatePlotType(this IPlotViewModel plotViewModel, PlotType expectedPlotType)
        {
            PlotType actualPlotType;
            return !plotViewModel.TryGetPlotType(out actualPlotType) || (expectedPlotType == actualPlotType);
        }

        private static bool TryGetPlotType(this IPlotViewModel plotViewModel, out PlotType plotType)
        {
            var renderer = plotViewModel.PlotRenderer;

            switch (renderer)
            {
                case LinePlotRenderer linePlotRenderer:
                    plotType = PlotType.Line;
                    return true;

                case BarPlotRenderer barPlotRenderer:
                    plotType = PlotType.Bar;
                    return true;

                // Any group counts as LineAndPoint, whatever renderers it contains.
                case PlotRendererGroup plotRendererGroup:
                    plotType = PlotType.LineAndPoint;
                    return true;

                default:
                    // When false is returned, ValidatePlotType never reads this out value.
                    plotType = PlotType.LineAndPoint;
                    return false;
            }
        }
    }
}
