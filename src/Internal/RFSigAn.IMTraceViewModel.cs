/*
 * Displays the spectra of an intermodulation trace, drawing each spectrum as a line plot.
 * UpdateData works out the frequency span covered by all spectra and adds any plots still missing
 * before handing the spectra and span to the base class. The constructor sets up one plot in the
 * trace colour and runs UpdateData once, so the view starts with the trace's current data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class IMTraceViewModel : BaseSpectrumTraceViewModel, IIMTraceViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IMTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The trace model.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentviewmodel">The instrument view model.</param>
        public IMTraceViewModel(IIMTrace trace, string label, IInstrumentViewModel instrumentviewmodel)
            : base(trace, label, instrumentviewmodel)
        {
            IMTrace = trace;
            YAxisLabel = Strings.DbmLabel;
            PlotViewModels = new NotifyingCollection<Controls.IPlotViewModel>
            {
                PlotFactory.CreateLinePlotViewModel(TraceColor,0)
            };
            UpdateData();
        }

        private IIMTrace IMTrace { get; set; }

        /// <summary>
        /// Updates the data for Trace as per result  attributes.
        /// </summary>
        public override void UpdateData()
        {
            // With no spectra, nothing is updated, and the plots and data keep their previous
            // state.
            if (IMTrace.Spectrums == null)
            {
                return;
            }
            var range = 0.0;
            if (IMTrace.Spectrums.Length == 1)
            {
                // A lone spectrum's span is its sample count times its frequency step, for example
                // 1001 samples at 1 kHz giving 1.001 MHz.
                range = IMTrace.Spectrums[0].SampleCount * IMTrace.Spectrums[0].FrequencyIncrement;
            }
            else if (IMTrace.Spectrums.Length > 1)
            {
                // These sentinels guarantee that the first spectrum sets both bounds.
                double minFreq = double.MaxValue;
                double maxFreq = double.MinValue;
                double spectrumSpan = double.MinValue;

                for (int index = 0; index < IMTrace.Spectrums.Length; index++)
                {
                    if (IMTrace.Spectrums[index].StartFrequency < minFreq)
                    {
                        minFreq = IMTrace.Spectrums[index].StartFrequency;
                    }

                    spectrumSpan = IMTrace.Spectrums[index].SampleCount * IMTrace.Spectrums[index].FrequencyIncrement;

                    if ((IMTrace.Spectrums[index].StartFrequency + spectrumSpan) > maxFreq)
                    {
                        maxFreq = IMTrace.Spectrums[index].StartFrequency + spectrumSpan;
                    }
                }

                // The span runs from the lowest start frequency to the highest end frequency;
                // spectra starting at 1.00 GHz and 1.05 GHz, each 10 MHz wide, give 1.00 to 1.06
                // GHz, so the range is 60 MHz. An empty array leaves the range at 0.
                range = maxFreq - minFreq;
            }
            // Plots are added before the base update so that every spectrum has a plot to draw
            // into.
            UpdatePlots();
            UpdateData(IMTrace.Spectrums, range);
        }

        private void UpdatePlots()
        {
            // One plot is needed per spectrum.
            int requiredSpectra = IMTrace.Spectrums.Length;
            if (PlotViewModels.Count == requiredSpectra)
            {
                return;
            }
            IEnumerable<SolidColorBrush> solidColorBrushCollection = PlotColorSelector.GetListOfPlotSolidColorBrushes(requiredSpectra);

            // Plots are only ever added here, starting after the existing ones.
            for (int i = PlotViewModels.Count; i < requiredSpectra; i++)
            {
                // The brush index is shifted by one because the first plot already uses
                // TraceColor; with three spectra, plots 1 and 2 take brushes 0 and 1.
                var plotColor = solidColorBrushCollection.ElementAt(i - 1);

                PlotViewModels.Add(PlotFactory.CreateLinePlotViewModel(plotColor, 0));
            }
        }

    }
}
