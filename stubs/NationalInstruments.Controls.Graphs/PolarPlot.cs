// Stand-in for the host polar graph's plot.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// A plot of a polar graph.
    /// </summary>
    public class PolarPlot : RenderablePlot
    {
    }
}
