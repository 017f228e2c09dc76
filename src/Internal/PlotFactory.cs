/*
 * Holds a legend entry as a label and a renderer, and raises a change notification only when a
 * value actually differs. PlotFactory wraps a configured renderer (line, point, area, bar, or a
 * group of these) in a visible PlotViewModel whose ZIndex is the plotIndex argument. Its public
 * overloads stack settings on private renderer builders: a base line or point renderer is created
 * first, then line step, stroke thickness, shape, size or fill is applied on top.
 * CreatePlotViewModel turns a PlotType choice into one of these builders, using default stroke and
 * ZIndex 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Rendering;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PlotLegendViewModel : BaseViewModel
    {
        private string _label;
        private PlotRenderer _plotRenderer;
        public PlotRenderer PlotRenderer
        {
            get
            {
                return _plotRenderer;
            }
            set
            {
                // object.Equals copes with null on either side, and assigning an equal value
                // raises no notification.
                if (!object.Equals(value, _plotRenderer))
                {
                    _plotRenderer = value;
                    NotifyPropertyChanged(nameof(PlotRenderer));
                }
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                if (!object.Equals(value, _label))
                {
                    _label = value;
                    NotifyPropertyChanged(nameof(Label));
                }
            }
        }
    }

    internal static class PlotFactory
    {
        public static IPlotViewModel CreatePlotViewModel(PlotType plotType, SolidColorBrush solidColorBrush)
        {
            // Line and Bar map to their own builders. Every other PlotType, LineAndPoint included,
            // gets the grouped line-and-point plot.
            if (plotType == PlotType.Line)
            {
                return PlotFactory.CreateLinePlotViewModel(solidColorBrush);
            }
            else if (plotType == PlotType.LineAndPoint)
            {
                return PlotFactory.CreateDefaultLineAndPointPlotViewModel(solidColorBrush);
            }
            else if (plotType == PlotType.Bar)
            {
                return PlotFactory.CreateBarPlotViewModel(solidColorBrush);
            }
            else
            {
                //Return default plot view model as point, line group
                //is the default.
                return PlotFactory.CreateDefaultLineAndPointPlotViewModel(solidColorBrush);
            }
        }

        /// <summary>
        /// A second argument typed int, such as the literal 1, binds to this overload as plotIndex.
        /// Only a double-typed argument selects the stroke-thickness overload below.
        /// </summary>
        public static IPlotViewModel CreateLinePlotViewModel(SolidColorBrush plotColor, int plotIndex = 0)
        {
            return CreatePlotViewModel(CreateLinePlotRenderer(plotColor), plotIndex);
        }

        public static IPlotViewModel CreateLinePlotViewModel(SolidColorBrush plotColor, double lineStrokeThickness, int plotIndex = 0)
        {
            return CreatePlotViewModel(CreateLinePlotRenderer(plotColor, lineStrokeThickness), plotIndex);
        }

        public static IPlotViewModel CreateLineStepPlotViewModel(SolidColorBrush plotColor, LineStep lineStep, int plotIndex = 0)
        {
            return CreatePlotViewModel(CreateLinePlotRenderer(plotColor, lineStep), plotIndex);
        }

        public static IPlotViewModel CreatePointPlotViewModel(SolidColorBrush plotColor, int plotIndex = 0)
        {
            return CreatePlotViewModel(CreatePointPlotRenderer(plotColor), plotIndex);
        }

        public static IPlotViewModel CreatePointPlotViewModel(SolidColorBrush plotColor, PointShape shape, Size size, int plotIndex = 0)
        {
            return CreatePlotViewModel(CreatePointPlotRenderer(plotColor, shape, size), plotIndex);
        }

        public static IPlotViewModel CreatePointPlotViewModel(SolidColorBrush plotColor, PointShape shape, Size size, bool fillPoint, int plotIndex = 0)
        {
            return CreatePlotViewModel(CreatePointPlotRenderer(plotColor, shape, size, fillPoint), plotIndex);
        }

        public static IPlotViewModel CreateAreaPlotViewModel(SolidColorBrush plotColor, int plotIndex = 0)
        {
            // An area plot is colored through Fill only, and no stroke is set.
            var renderer = new AreaPlotRenderer() { Fill = plotColor };
            return CreatePlotViewModel(renderer, plotIndex);
        }

        public static IPlotViewModel CreateBarPlotViewModel(SolidColorBrush plotColor, int plotIndex = 0, double defaultInterval = 1)
        {
            // DefaultInterval defaults to 1 and is passed straight to the bar renderer.
            var renderer = new BarPlotRenderer()
            {
                Fill = plotColor,
                DefaultInterval = defaultInterval
            };
            return CreatePlotViewModel(renderer, plotIndex);
        }

        public static IPlotViewModel CreatePlotViewModelGroup(IEnumerable<IPlotViewModel> plotViewModels, int plotIndex = 0)
        {
            // Only each renderer is taken from the given view models. Their own ZIndex and
            // visibility are dropped, and the group uses plotIndex as its ZIndex.
            var plotRenderers = plotViewModels.Select(plotViewModel => plotViewModel.PlotRenderer);
            // ToArray enumerates the source once, so the group holds a fixed set of renderers.
            var plotRendererGroup = new PlotRendererGroup(plotRenderers.ToArray());
            return new PlotViewModel(plotRendererGroup, Visibility.Visible)
            {
                ZIndex = plotIndex
            };
        }

        public static IPlotViewModel CreateDefaultLineAndPointPlotViewModel(SolidColorBrush plotColor)
        {
            // Here 1 is plotIndex. Its ZIndex is lost anyway because the group keeps only the
            // renderers, so the resulting group has ZIndex 0.
            var linePlotViewModel = CreateLinePlotViewModel(plotColor, 1);
            // The markers are 3 by 3 rectangles drawn as outlines, because the base point renderer
            // leaves Fill null.
            var pointPlotViewModel = CreatePointPlotViewModel(plotColor, PointShape.Rectangle, new Size(3, 3));
            return CreatePlotViewModelGroup(new List<IPlotViewModel> { linePlotViewModel, pointPlotViewModel });
        }

        private static IPlotViewModel CreatePlotViewModel(PlotRenderer plotRenderer, int plotIndex)
        {
            // Every factory result except a group is created here, always visible.
            return new PlotViewModel(plotRenderer, Visibility.Visible)
            {
                ZIndex = plotIndex
            };
        }

        private static LinePlotRenderer CreateLinePlotRenderer(SolidColorBrush plotColor)
        {
            // Only Stroke is set, so thickness and step keep the renderer's own defaults until an
            // overload changes them.
            return new LinePlotRenderer()
            {
                Stroke = plotColor,
            };
        }

        private static LinePlotRenderer CreateLinePlotRenderer(SolidColorBrush plotColor, LineStep lineStep)
        {
            var linePlotRenderer = CreateLinePlotRenderer(plotColor);
            linePlotRenderer.LineStep = lineStep;
            return linePlotRenderer;
        }

        private static LinePlotRenderer CreateLinePlotRenderer(SolidColorBrush plotColor, double lineStrokeThickness)
        {
            var linePlotRenderer = CreateLinePlotRenderer(plotColor);
            linePlotRenderer.StrokeThickness = lineStrokeThickness;
            return linePlotRenderer;
        }

        private static PointPlotRenderer CreatePointPlotRenderer(SolidColorBrush plotColor)
        {
            // A null Fill makes the markers hollow. Only the fillPoint overload fills them with
            // the stroke brush.
            return new PointPlotRenderer()
            {
                Stroke = plotColor,
                Fill = null,
            };
        }

        private static PointPlotRenderer CreatePointPlotRenderer(SolidColorBrush plotColor, PointShape shape, Size size)
        {
            var pointPlotRenderer = CreatePointPlotRenderer(plotColor);
            pointPlotRenderer.Shape = shape;
            pointPlotRenderer.Size = size;
            return pointPlotRenderer;
        }

        private static PointPlotRenderer CreatePointPlotRenderer(SolidColorBrush plotColor, PointShape shape, Size size, bool fillPoint)
        {
            var pointPlotRenderer = CreatePointPlotRenderer(plotColor, shape, size);
            // When fillPoint is false, Fill stays null from the base builder.
            if (fillPoint)
            {
                pointPlotRenderer.Fill = plotColor;
            }
            return pointPlotRenderer;
        }
    }
}
