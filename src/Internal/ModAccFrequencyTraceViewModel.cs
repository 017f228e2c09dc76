/*
 * View model that draws the frequency trace as a single line plot in the trace colour, with hertz
 * on the Y axis and seconds on the X axis. X positions come from the waveform's timing data. The
 * constructor sets up the plot and axes before UpdateData pushes the current waveform; the push is
 * skipped while there is none.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal;

internal sealed class ModAccFrequencyTraceViewModel : BaseAnalogWaveformTraceViewModel<double>
{
    public ModAccFrequencyTraceViewModel(IModAccFrequencyTrace trace, string label, IInstrumentViewModel instrumentViewModel)
        : base(trace, label, instrumentViewModel, null)
    {
        ModAccFrequencyTrace = trace;

        PlotViewModels = new NotifyingCollection<IPlotViewModel>
        {
            PlotFactory.CreateLinePlotViewModel(TraceColor, 0)
        };

        YAxisLabel = Strings.HertzAxisLabel;
        XAxisLabel = Strings.SecondsAxisLabel;
        YAxisValueFormatter = new AxisSIValueFormatter();
        XAxisTimeValueFormatter = new AxisSIValueFormatter(1);

        // Called last so that the plot collection and both axis formatters already exist when data
        // arrives.
        UpdateData();
    }

    public override AxisDataSource XAxisDataSource => AxisDataSource.WaveformTimingData;

    private IModAccFrequencyTrace? ModAccFrequencyTrace { get; set; }

    public override void UpdateData()
    {
        // A null waveform leaves the previous plot data and cursors unchanged. The property is
        // read again below, and each read collects the attribute anew.
        if (ModAccFrequencyTrace!.AnalogWaveform == null)
        {
            return;
        }

        base.UpdateData(new[]
        {
            ModAccFrequencyTrace.AnalogWaveform
        });

        // Cursors are refreshed after the new data is set, so they reflect the waveform just
        // plotted.
        UpdateCursors();
    }
}
