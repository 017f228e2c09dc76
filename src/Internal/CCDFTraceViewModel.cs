using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using Res = NationalInstruments.InstrumentFramework.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Trace view for the complementary cumulative distribution: a probabilities plot and a
    /// Gaussian reference plot share a dB x axis and a logarithmic percent y axis.
    /// </summary>
    internal sealed class CCDFTraceViewModel : BaseAnalogWaveformTraceViewModel<double>, ICCDFTraceViewModel
    {
        // XAxisDataSource default to kind of x axis data source for all Complementary distribution trace
        public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;
        private ICCDFTrace CCDFTrace { get; set; }
        private readonly string _xAxisLabelValue = Res.DbLabel;
        private readonly string _yAxisLabelValue = Res.PercentSign;
        private int _cursorCount;
        public CCDFTraceViewModel(ICCDFTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel, CreateGraphAxes())
        {
            CCDFTrace = trace;

            var gaussianProbabilitiesPlotColor = PlotColorSelector.GetPlotSolidColorBrush();
            var probabilitiesPlot = PlotFactory.CreatePointPlotViewModel(TraceColor, 1);
            // Plot order matters: index 0 is the measured probabilities plot that cursors are
            // restricted to, index 1 is the Gaussian reference.
            var gaussianProbabilitiesPlot = PlotFactory.CreatePointPlotViewModel(
                gaussianProbabilitiesPlotColor, 0);
            var plotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                probabilitiesPlot,
                gaussianProbabilitiesPlot,
            };
            PlotViewModels = plotViewModels;
            XAxisLabel = _xAxisLabelValue;
            YAxisLabel = _yAxisLabelValue;

            // Data is loaded before the legend is applied so the legend labels map onto plots that
            // already hold data.
            UpdateData();
            UpdatePlotLegend(CCDFTrace.PlotLegendLabels, PlotViewModels);
        }

        public override void UpdateData()
        {
            // Without measured probabilities nothing is drawn; the Gaussian waveform is not
            // checked on its own, so both are treated as arriving together.
            if (CCDFTrace.ProbabilitiesAnalogWaveform == null)
            {
                return;
            }

            base.UpdateData(new[]
            {
                CCDFTrace.ProbabilitiesAnalogWaveform,
                CCDFTrace.GaussianProbabilitiesAnalogWaveform
            });

            // Cursors are refreshed after the data so their positions are read against the new
            // waveforms.
            UpdateCursors();

            // When a new marker is added, driver will deactivate last added marker when active marker index is set
            // to newly added marker to support Marker to Peak Spectrum. Ignore the effects of calling AllowablePlots
            // when adding/removing marker.
            if (Cursors.Count > 0 && Cursors.Count != _cursorCount)
            {
                foreach (Cursor cursor in Cursors)
                {
                    // NOTE: This is done to allow for cursor movement along the CCDF plot.
                    //       The top-most plot is the probabilities plot so we need to set the
                    //       probability plot index to the allowable plots.
                    cursor.AllowablePlots = PlotsToSearch.CreateInclude(new[] { 0 });
                }
            }
            // Remembering the count means AllowablePlots is reassigned only when cursors are added
            // or removed, not on every data update.
            _cursorCount = Cursors.Count;
        }

        private static AxisCollection CreateGraphAxes()
        {
            var axes = new AxisCollection();
            axes.Add(AxisFactory.CreateDoubleXAxis());

            // Must use log Y axis for CCDF charts.  The data cannot reach 0 using the
            // x^2 algo; therefore, instead of 0 we return the smallest non-zero positive value.  If it
            // happened to be 0 then we would see cursors no longer show up in the plot and the plot won't
            // draw properly.
            axes.Add(AxisFactory.CreateDoubleLogYAxis());
            return axes;
        }
    }
}
