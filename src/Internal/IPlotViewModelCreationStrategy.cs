/*
 * Builds a plot view model from a brush and untyped trace data, and reports which plot type the
 * same data maps to.
 */
using System.Windows.Media;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IPlotViewModelCreationStrategy
    {
        IPlotViewModel Create(SolidColorBrush solidColorBrush, object traceData);

        PlotType GetExpectedPlotType(object traceData);
    }
}
