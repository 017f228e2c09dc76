/*
 * Presents a phase-noise trace as an XY graph with a base-10 logarithmic frequency axis in hertz
 * and a dBc/Hz vertical axis. The constructor builds one line plot in the trace color, sets the
 * axis labels and default graph attributes, then loads data before it builds the legend. Each
 * UpdateData call adds line plots until there is one for each point waveform, then passes the
 * waveforms to the base class. It does nothing while the waveforms are null. UpdatePlots only adds
 * plots and does not remove them when fewer waveforms arrive.
 */
using System.Linq;
using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PhaseNoiseTraceViewModel : BaseXYTraceViewModel<Point, double>
    {
        private const int XAxisValueDecimalPlaces = 1;
        public PhaseNoiseTraceViewModel(IPhaseNoiseTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            PhaseNoiseTrace = trace;
            // The int literal 1 binds to the plotIndex overload rather than the stroke-thickness
            // one, so this trace-colored plot gets ZIndex 1 and is drawn above the palette plots
            // that UpdatePlots adds with ZIndex 0.
            PlotViewModels = new NotifyingCollection<IPlotViewModel> { PlotFactory.CreateLinePlotViewModel(TraceColor, 1) };

            YAxisLabel = Strings.DBcPerHertzAxisLabel;
            XAxisLabel = Strings.HertzAxisLabel;

            CreateDefaultGraphConfigurationViewModelAttributes();
            // The x range fits the data exactly, unlike the loose visible fit used by the
            // point-waveform-array trace.
            XAxisAutoScale = RangeAdjuster.FitExactly;

            // Data is loaded before the legend is built, so the plot collection has already grown
            // to one plot per waveform when it is paired with the legend labels.
            UpdateData();

            UpdatePlotLegend(PhaseNoiseTrace.PlotLegendLabels, PlotViewModels);
        }

        public IPhaseNoiseTrace PhaseNoiseTrace { get; private set; }

        public override ValueFormatter XAxisValueFormatter
        {
            get
            {
                // A new formatter is built on every read, with one decimal place for the
                // SI-prefixed frequency labels.
                return  new AxisSIValueFormatter(XAxisValueDecimalPlaces);
            }
        }
        //Log frequency axis creation


        public override RangeLabeledDivisions XAxisMajorDivisions
        {
            get
            {
                // A fresh divisions object is returned on every read. Labels use the SI formatter,
                // and tick marks are hidden even though a tick size is set.
                return new RangeLabeledDivisions()
                {
                    Mode = RangeDivisionsMode.Auto,
                    LabelPresenter = this.XAxisValueFormatter,
                    TickVisibility = Visibility.Hidden,
                    TickSize = new Size(1, 5)
                };
            }
        }

        public override RangeScaleKind ScaleKind
        {
            get
            {
                // A base-10 logarithmic scale gives each decade of frequency equal width on the x
                // axis.
                return RangeScaleKind.LogarithmBase10;
            }
        }

        //End log frequency axis creation

        public override void UpdateData()
        {
            // Null waveforms leave both the plots and the plotted data unchanged.
            if (PhaseNoiseTrace.PointWaveforms == null)
            {
                return;
            }
            // Plots are grown before the data is pushed, so every waveform has a plot to draw
            // into.
            UpdatePlots();
            UpdateData(PhaseNoiseTrace.PointWaveforms);
        }

        private void UpdatePlots()
        {
            var plotCount = PhaseNoiseTrace.PointWaveforms.Count;

            // If there are fewer waveforms than plots, the loop below does not run and the extra
            // plots stay.
            if (PlotViewModels.Count == plotCount)
            {
                return;
            }

            //Skip one plot color because it has already been created.
            var solidColorBrushes = PlotColorSelector.GetListOfPlotSolidColorBrushes(plotCount);
            for (int plotIndex = PlotViewModels.Count; plotIndex < plotCount; plotIndex++)
            {
                // Colors are offset by one from the plot index. For example, with one existing
                // plot and three waveforms, three brushes are requested and brushes 0 and 1 go to
                // plots 1 and 2.
                PlotViewModels.Add(PlotFactory.CreateLinePlotViewModel(solidColorBrushes.ElementAt(plotIndex - 1), 0));
            }
        }
    }
}
