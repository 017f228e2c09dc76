/*
 * Splits one complex waveform into two float waveforms, one holding the real (I) parts and one
 * holding the imaginary (Q) parts. It also supplies two line plots, so each channel gets its own
 * plot in the I/Q trace view.
 */
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class IQVsTimeTraceStrategy : IIQVsTimeTraceStrategy
    {
        public string CaptureResultsLabel => Strings.IQvsTimeCaptureResultsLabel;

        public IEnumerable<AnalogWaveform<float>> CreateAnalogWaveforms(GenericWaveform<ComplexSingle> complexWaveform)
        {
            // Both arrays are sized to SampleCount, so a zero count gives two empty waveforms.
            float[] inputSamplesReal = new float[complexWaveform.SampleCount];
            float[] inputSamplesImaginary = new float[complexWaveform.SampleCount];
            for (int i = 0; i < complexWaveform.SampleCount; i++)
            {
                var complexSample = complexWaveform.Samples[i];
                inputSamplesReal[i] = complexSample.Real;
                inputSamplesImaginary[i] = complexSample.Imaginary;
            }

            PrecisionWaveformTiming precisionWaveformTiming = complexWaveform.GetWaveformTiming();
            return new List<AnalogWaveform<float>>()
            {
                IQVsTimeTrace.CreateAnalogWaveformFromDataArray(inputSamplesReal, precisionWaveformTiming, Strings.IvsTimeTracePlotLabel, NationalInstruments.InstrumentFramework.Resources.Strings.V),
                IQVsTimeTrace.CreateAnalogWaveformFromDataArray(inputSamplesImaginary, precisionWaveformTiming, Strings.QvsTimeTracePlotLabel, NationalInstruments.InstrumentFramework.Resources.Strings.V)
            };
        }

        public NotifyingCollection<IPlotViewModel> CreatePlotViewModels(IQVsTimeTraceViewModel traceViewModel)
        {
            // The first plot uses the trace color; the second takes its brush from the view
            // model's PlotColorSelector.
            return new NotifyingCollection<IPlotViewModel>()
            {
                PlotFactory.CreateLinePlotViewModel(traceViewModel.TraceColor, 1),
                PlotFactory.CreateLinePlotViewModel(traceViewModel.PlotColorSelector.GetPlotSolidColorBrush(), 0)
            };
        }
    }
}
