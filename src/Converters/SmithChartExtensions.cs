using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
    ///<summary>
    ///Set of tools to apply attached properties to NationalInstruments.Controls.SmithChart
    ///</summary>
    public static class SmithChartExtensions
    {
        /// <summary>
        /// Identifies the attached PlotViewModels DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty PlotViewModelsProperty =
            DependencyProperty.RegisterAttached(
                "PlotViewModels",
                typeof(IEnumerable),
                typeof(SmithChartExtensions),
                new PropertyMetadata(OnPlotViewModelsChanged));

        /// <summary>
        /// Identifies the PlotViewModelsSynchronizer property.
        /// </summary>
        private static readonly DependencyProperty _plotViewModelsSynchronizerProperty =
            DependencyProperty.RegisterAttached(
                "PlotViewModelsSynchronizer",
                typeof(CollectionViewSynchronizer),
                typeof(SmithChartExtensions));

        /// <summary>
        /// Gets the attached PlotViewModels dependency property.
        /// </summary>
        /// <param name="g">The object that the dependency property was attached to.</param>
        /// <returns>The value of the attached property.</returns>
        public static IEnumerable GetPlotViewModels(SmithChart g)
        {
            return (IEnumerable)g.GetValue(PlotViewModelsProperty);
        }

        /// <summary>
        /// Sets the attached PlotViewModels dependency property.
        /// </summary>
        /// <param name="g">The object that the dependency property was attached to.</param>
        /// <param name="value">The new value for the property.</param>
        public static void SetPlotViewModels(SmithChart g, IEnumerable value)
        {
            g.SetValue(PlotViewModelsProperty, value);
        }

        /// <summary>
        /// Callback invoked when the attached PlotViewModels dependency property changes.
        /// </summary>
        /// <param name="d">The dependency object on which the dependency property was changed.</param>
        /// <param name="e">Event data corresponding to the event representing the change to the property.</param>
        private static void OnPlotViewModelsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Throws InvalidCastException if the property is attached to anything other than a
            // SmithChart.
            SmithChart smithChart = (SmithChart)d;
            // Every new value is wrapped in its default collection view; the same synchronizer is
            // reused, so Plots follows the latest source only.
            GetPlotCollectionSynchronizer(smithChart).SourceCollection =
                CollectionViewSource.GetDefaultView(e.NewValue);
        }

        /// <summary>
        /// Retrieves the collection view synchronizer that coerces the plot collection for
        /// the specified SmithChart with the attached PlotViewModels DependencyProperty into a collection of
        /// SmithPlot objects.
        /// </summary>
        /// <param name="smithChart">The SmithChart from which to retrieve the synchronizer.</param>
        /// <returns>The synchronizer.</returns>
        private static CollectionViewSynchronizer GetPlotCollectionSynchronizer(SmithChart smithChart)
        {
            // Created lazily once per chart and stored in a private attached property, so later
            // changes reuse the same target collection.
            CollectionViewSynchronizer synchronizer =
                (CollectionViewSynchronizer)smithChart.GetValue(_plotViewModelsSynchronizerProperty);
            if (synchronizer == null)
            {
                synchronizer = new CollectionViewSynchronizer()
                {
                    TargetCollection = smithChart.Plots,
                    ItemConverter = PlotViewModelConverter
                };
                smithChart.SetValue(_plotViewModelsSynchronizerProperty, synchronizer);
            }

            return synchronizer;
        }

        /// <summary>
        /// Coerces a IPlotViewModel into a SmithPlot.
        /// </summary>
        /// <param name="item">The item to coerce.</param>
        /// <returns>The coerced object.</returns>
        private static object PlotViewModelConverter(object item)
        {
            // Items that are not IPlotViewModel pass through unchanged, so the Plots collection
            // may receive other objects as they are.
            if (item is IPlotViewModel plotViewModel)
            {
                // The view model becomes the DataContext so that the one-way bindings below
                // resolve against its properties.
                var plot = new SmithPlot { DataContext = plotViewModel };
                BindingUtility.SetBinding(plot, RenderablePlot.RendererProperty, "PlotRenderer", BindingMode.OneWay);
                BindingUtility.SetBinding(plot, PlotBase.VisibilityProperty, "Visibility", BindingMode.OneWay);
                BindingUtility.SetBinding(plot, RenderablePlot.ZIndexProperty, "ZIndex", BindingMode.OneWay);
                return plot;
            }

            return item;
        }
    }
}
