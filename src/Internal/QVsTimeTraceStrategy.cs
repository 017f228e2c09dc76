/*
 * Strategy for the Q-versus-time view of IQ data. It copies the imaginary (Q) part of each complex
 * sample into a float waveform that keeps the source timing. It also builds a single line plot
 * colored from the trace view model's selector.
 */
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class QVsTimeTraceStrategy : IIQVsTimeTraceStrategy
    {
        public string CaptureResultsLabel => Strings.QvsTimeTraceLabel;

        public IEnumerable<AnalogWaveform<float>> CreateAnalogWaveforms(GenericWaveform<ComplexSingle> complexWaveform)
        {
            var dataArray = new float[complexWaveform.SampleCount];
            // Copies sample by sample; for example, samples 1+2i and 3-4i give [2, -4].
            for (var i = 0; i < complexWaveform.SampleCount; i++)
            {
                dataArray[i] = complexWaveform.Samples[i].Imaginary;
            }
            var timing = complexWaveform.GetWaveformTiming();
            // Returns exactly one waveform, labeled with the Q plot label and in volts.
            return new List<AnalogWaveform<float>> {IQVsTimeTrace.CreateAnalogWaveformFromDataArray(dataArray, timing, Strings.QvsTimeTracePlotLabel, InstrumentFramework.Resources.Strings.V)};
        }

        public NationalInstruments.Controls.Primitives.NotifyingCollection<InstrumentFramework.Controls.IPlotViewModel> CreatePlotViewModels(IQVsTimeTraceViewModel traceViewModel) =>
            new NationalInstruments.Controls.Primitives.NotifyingCollection<InstrumentFramework.Controls.IPlotViewModel> {PlotFactory.CreateLinePlotViewModel(traceViewModel.PlotColorSelector.GetPlotSolidColorBrush())};
    }
}
