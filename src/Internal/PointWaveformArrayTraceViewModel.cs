/*
 * Shows an array of point waveforms as an XY graph whose axis labels and y formatter come from the
 * trace's axis information. The number of plots is fixed at construction: one line plot per legend
 * label, the first in the trace color. UpdateData asks the trace for the waveforms at the selected
 * indices and hands them to the base class. Axes are rebuilt on every read, with an int or a
 * double x axis chosen by the trace's axis type.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PointWaveformArrayTraceViewModel<XAxisType> : BaseXYTraceViewModel<System.Windows.Point, XAxisType>
    {
        /// <summary>
        /// The new modifier hides a base member of the same name, and this property keeps the trace
        /// under its specific interface.
        /// </summary>
        public new IPointWaveformArrayTrace PointWaveformArrayTrace { get; }
        /// <summary>
        /// The y axis uses a fixed count of major divisions, set once per instance.
        /// </summary>
        public override RangeDivisionsMode YAxisMajorDivisionsMode { get; } = RangeDivisionsMode.CreateCountMode(DefaultYAxisDivisionsForCountMode);

        public PointWaveformArrayTraceViewModel(IPointWaveformArrayTrace trace, string label, IInstrumentViewModel instrumentViewModel)
        : base(trace, label, instrumentViewModel)
        {
            PointWaveformArrayTrace = trace;

            PlotViewModels = new NotifyingCollection<IPlotViewModel>();

            XAxisLabel = trace.XAxisInformation.Label;
            YAxisLabel = trace.YAxisInformation.Label;
            YAxisValueFormatter = trace.YAxisInformation.ValuePresenter;

            CreateDefaultGraphConfigurationViewModelAttributes();
            // The x range fits the visible data loosely, unlike the exact fit used for phase
            // noise.
            XAxisAutoScale = RangeAdjuster.FitVisibleLoosely;

            InitializePlots();
            UpdatePlotLegend(Trace.PlotLegendLabels, PlotViewModels);
        }

        public override AxisCollection Axes
        {
            get
            {
                var axes = new AxisCollection();

                ICartesianAxis xAxis;

                // Any axis type other than Double gets the int x axis.
                if (PointWaveformArrayTrace.XAxisInformation.Type != AxisType.Double)
                {
                    xAxis = AxisFactory.CreateXYTraceIntXAxis();
                }
                else
                {
                    xAxis = AxisFactory.CreateXYTraceDoubleXAxis();
                }
                axes.Add(xAxis);

                axes.Add(AxisFactory.CreateXYTraceDoubleYAxis());

                return axes;
            }
        }

        public override void UpdateData(IEnumerable<int> selectedIndices)
        {
            // The trace resolves the selected indices into waveforms, and only those are plotted.
            var pointWaveforms = PointWaveformArrayTrace.GetTraceDataForSelectedIndices(selectedIndices);
            UpdateData(pointWaveforms);
        }

        private void InitializePlots()
        {
            // Count() walks the labels once to fix how many plots are made.
            var plotCount = PointWaveformArrayTrace.PlotLegendLabels.Count();
            // The int 1 is plotIndex, so the trace-colored plot sits at ZIndex 1, above the
            // palette plots at ZIndex 0.
            PlotViewModels.Add(PlotFactory.CreateLinePlotViewModel(TraceColor, 1));

            //Skip one plot color because it has already been created.
            var solidColorBrushes = PlotColorSelector.GetListOfPlotSolidColorBrushes(plotCount - 1);
            for (int plotIndex = 0; plotIndex < plotCount - 1; plotIndex++)
            {
                // For example, with three labels, two palette brushes are requested and brushes 0
                // and 1 color plots 1 and 2.
                PlotViewModels.Add(PlotFactory.CreateLinePlotViewModel(solidColorBrushes.ElementAt(plotIndex), 0));
            }
        }
    }
}
