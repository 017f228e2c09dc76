/*
 * Declares a strategy that splits one complex-valued waveform into analog waveforms, builds the
 * plot view models for an IQ-versus-time trace, and supplies a results label.
 */
using System.Collections.Generic;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IIQVsTimeTraceStrategy
    {
        string CaptureResultsLabel { get; }

        IEnumerable<AnalogWaveform<float>> CreateAnalogWaveforms(GenericWaveform<ComplexSingle> complexWaveform);

        NotifyingCollection<IPlotViewModel> CreatePlotViewModels(IQVsTimeTraceViewModel traceViewModel);
    }
}
