/*
 * Draws the channel-power spectrum of an IChPTrace as one line plot in dBm. The spectrum is
 * fetched from the trace whenever UpdateData runs, and cursors are refreshed after the data.
 */
using System;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using Res = NationalInstruments.InstrumentFramework.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ChPTraceViewModel : BaseSpectrumTraceViewModel, IChPTraceViewModel
    {
        public ChPTraceViewModel(IChPTrace trace, String label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            CHPTrace = trace;
            YAxisLabel = Res.DbmLabel;
            var plotViewModels = new NotifyingCollection<IPlotViewModel>()
            {
                PlotFactory.CreateLinePlotViewModel(TraceColor, 0),
            };
            PlotViewModels = plotViewModels;

            UpdateData();
        }

        private IChPTrace CHPTrace { get; set; }

        public override void UpdateData()
        {
            var spectrum = CHPTrace.Spectrum;

            // With no spectrum yet, the plot and cursors stay as they were.
            if (spectrum == null)
                return;

            // The span is sample count times frequency increment; for example, 1001 samples at 10
            // kHz give 10.01 MHz. The base update receives it along with the spectrum.
            var spectrumSpan = spectrum.SampleCount * spectrum.FrequencyIncrement;

            UpdateData(
                new[]
                {
                    CHPTrace.Spectrum
                },
                spectrumSpan);

            UpdateCursors();
        }
    }
}
