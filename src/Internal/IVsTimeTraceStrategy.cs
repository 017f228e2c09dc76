using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class IVsTimeTraceStrategy : IIQVsTimeTraceStrategy
    {
        public string CaptureResultsLabel => Strings.IvsTimeTraceLabel;

        public IEnumerable<AnalogWaveform<float>> CreateAnalogWaveforms(GenericWaveform<ComplexSingle> complexWaveform)
        {
            // The imaginary parts are never read; zero samples give one empty waveform.
            float[] inputSamplesReal = new float[complexWaveform.SampleCount];
            for (int i = 0; i < complexWaveform.SampleCount; i++)
            {
                inputSamplesReal[i] = complexWaveform.Samples[i].Real;
            }

            PrecisionWaveformTiming precisionWaveformTiming = complexWaveform.GetWaveformTiming();
            // There is only one waveform here, so CreatePlotViewModels returns a single plot to
            // match.
            return new List<AnalogWaveform<float>>()
            {
                IQVsTimeTrace.CreateAnalogWaveformFromDataArray(inputSamplesReal, precisionWaveformTiming, Strings.IvsTimeTracePlotLabel, NationalInstruments.InstrumentFramework.Resources.Strings.V)
            };
        }

        public NotifyingCollection<IPlotViewModel> CreatePlotViewModels(IQVsTimeTraceViewModel traceViewModel)
        {
            return new NotifyingCollection<IPlotViewModel>()
            {
                PlotFactory.CreateLinePlotViewModel(traceViewModel.TraceColor, 1)
            };
        }
    }
}
