// Stand-in for the host Smith chart's plot.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// A plot of a Smith chart.
    /// </summary>
    public class SmithPlot : RenderablePlot
    {
    }
}
