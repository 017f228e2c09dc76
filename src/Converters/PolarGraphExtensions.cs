/*
 * Adds a PlotViewModels attached property to PolarGraph that keeps the graph's Plots collection in
 * step with a source collection of view models. Setting the property fetches, or lazily creates
 * and stores on the graph, a CollectionViewSynchronizer whose target is Plots. It then points that
 * synchronizer at the default collection view of the new source. The synchronizer's item converter
 * turns each IPlotViewModel into a PolarPlot that is bound to it.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
/// <summary>
/// This static class provides extra polar graph features used by the signal analyzer.
/// </summary>
public static class PolarGraphExtensions
{
    public static readonly DependencyProperty PlotViewModelsProperty =
        DependencyProperty.RegisterAttached("PlotViewModels",
                                            typeof(IEnumerable),
                                            typeof(PolarGraphExtensions),
                                            new PropertyMetadata(OnPlotViewModelsChanged));

    /// <summary>
    /// Holds one synchronizer per graph, reached only through GetPlotCollectionSynchronizer. Later
    /// changes of PlotViewModels reuse it instead of creating another.
    /// </summary>
    private static readonly DependencyProperty _plotViewModelsSynchronizerProperty =
        DependencyProperty.RegisterAttached("PlotViewModelsSynchronizer",
                                            typeof(CollectionViewSynchronizer),
                                            typeof(PolarGraphExtensions));

    public static IEnumerable GetPlotViewModels(PolarGraph g) => (IEnumerable)g.GetValue(PlotViewModelsProperty);

    public static void SetPlotViewModels(PolarGraph g, IEnumerable value) => g.SetValue(PlotViewModelsProperty, value);

    private static void OnPlotViewModelsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        GetPlotCollectionSynchronizer((PolarGraph)d).SourceCollection = CollectionViewSource.GetDefaultView(e.NewValue);
    }

    private static CollectionViewSynchronizer GetPlotCollectionSynchronizer(PolarGraph polarGraph)
    {
        var synchronizer = (CollectionViewSynchronizer)polarGraph.GetValue(_plotViewModelsSynchronizerProperty);
        if (synchronizer == null)
        {
            synchronizer = new CollectionViewSynchronizer
                           {
                               TargetCollection = polarGraph.Plots,
                               ItemConverter = PlotViewModelConverter
                           };
            polarGraph.SetValue(_plotViewModelsSynchronizerProperty, synchronizer);
        }
        return synchronizer;
    }

    /// <summary>
    /// Items that are not IPlotViewModel instances go into Plots unchanged.
    /// </summary>
    private static object PlotViewModelConverter(object item)
    {
        if (item is IPlotViewModel vm)
        {
            var plot = new PolarPlot
                       {
                           DataContext = vm
                       };
            // The plot's renderer, visibility and Z order follow the view model's PlotRenderer,
            // Visibility and ZIndex properties one way, through the DataContext set just above.
            BindingUtility.SetBinding(plot, RenderablePlot.RendererProperty, "PlotRenderer", BindingMode.OneWay);
            BindingUtility.SetBinding(plot, PlotBase.VisibilityProperty, "Visibility", BindingMode.OneWay);
            BindingUtility.SetBinding(plot, RenderablePlot.ZIndexProperty, "ZIndex", BindingMode.OneWay);
            return plot;
        }
        return item;
    }
}
} //end namespace
