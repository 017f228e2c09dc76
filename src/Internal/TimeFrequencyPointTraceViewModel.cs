/*
 * Shows the single point waveform of a time-frequency point trace as one line-and-point plot, with
 * seconds on X and hertz on Y, both formatted with SI prefixes. UpdateData ignores any selected
 * indices and always wraps the trace's current point waveform in a one-item list for the base
 * class. The constructor loads the data before building the legend.
 */
using System.Collections.Generic;
using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class TimeFrequencyPointTraceViewModel : BaseXYTraceViewModel<Point, double>
    {
        public TimeFrequencyPointTraceViewModel(ITimeFrequencyPointTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            TimeFrequencyPointTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel> { PlotFactory.CreateDefaultLineAndPointPlotViewModel(TraceColor) };
            YAxisLabel = Strings.HertzAxisLabel;
            XAxisLabel = Strings.SecondsAxisLabel;
            CreateDefaultGraphConfigurationViewModelAttributes();
            XAxisAutoScale = RangeAdjuster.FitExactly;
            UpdateData();
            UpdatePlotLegend(TimeFrequencyPointTrace.PlotLegendLabels, PlotViewModels);
            YAxisValueFormatter = new AxisSIValueFormatter();
        }

        public ITimeFrequencyPointTrace TimeFrequencyPointTrace { get; private set; }

        public override ValueFormatter XAxisValueFormatter
        {
            get
            {
                // A new formatter is built on each get, and the same getter supplies the label
                // presenter of the major divisions below.
                return new AxisSIValueFormatter(1);
            }
        }

        public override RangeLabeledDivisions XAxisMajorDivisions
        {
            get
            {
                // Divisions are placed automatically and their ticks are hidden, so only the
                // labels show on the X axis.
                return new RangeLabeledDivisions()
                {
                    Mode = RangeDivisionsMode.Auto,
                    LabelPresenter = XAxisValueFormatter,
                    TickVisibility = Visibility.Hidden,
                    TickSize = new Size(1.0, 20)
                };
            }
        }

        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
            var traceData = new List<PointWaveform> { TimeFrequencyPointTrace.PointWaveform };
            UpdateData(traceData);
        }
    }
}
