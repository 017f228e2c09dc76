/*
 * Shows a spectral flatness trace as line plots: one for the measured trace plus one each for the
 * upper and lower mask. The constructor builds the plot list, ties the legend to the mask plots
 * and loads the trace's default data. Later, UpdateData pulls the spectra for the chosen indices
 * from the same ISpectralFlatnessTrace. Both data paths take a frequency span from the first
 * spectrum, pass the spectra and span to the base class, then refresh cursors. Y-axis auto-scale,
 * minimum and maximum settings become graph attributes only when the configuration is a
 * SpectrumGraphConfiguration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class SpectralFlatnessTraceViewModel : BaseSpectrumTraceViewModel, ISpectralFlatnessTraceViewModel
    {
        public SpectralFlatnessTraceViewModel(ISpectralFlatnessTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            SpectralFlatnessTrace = trace;
            YAxisLabel = NationalInstruments.InstrumentFramework.Resources.Strings.DbLabel;

            var plotViewModels = new NotifyingCollection<IPlotViewModel>();

            var numberOfSecondaryPlots = (int)SpectralFlatnessTraceSecondaryPlots.NumberOfSecondaryPlots;
            // The main trace plot goes first, in the trace color, and gets the mask count, 2, as
            // its index; the mask plots added below take 0 and 1.
            plotViewModels.Add(PlotFactory.CreateLinePlotViewModel(TraceColor, numberOfSecondaryPlots));

            // One brush per mask plot, picked by the same enum position: UpperMask takes the first
            // brush and LowerMask the second.
            IEnumerable<SolidColorBrush> secondaryPlotBrushes = PlotColorSelector.GetListOfPlotSolidColorBrushes(numberOfSecondaryPlots);
            for (var index = 0; index < numberOfSecondaryPlots; index++)
            {
                plotViewModels.Add(PlotFactory.CreateLinePlotViewModel(secondaryPlotBrushes.ElementAt(index), index));
            }

            PlotViewModels = plotViewModels;
            // The legend covers only the mask plots, because the override below drops the first
            // label and the main plot.
            UpdatePlotLegend(Trace.PlotLegendLabels, PlotViewModels);

            // Default data is loaded last, once the plot list and legend are in place.
            UpdateDefaultTraceData();
        }

        /// <summary>
        /// UpperMask is 0 and LowerMask is 1, so NumberOfSecondaryPlots casts to 2. A new mask must
        /// go above NumberOfSecondaryPlots to get its own plot and brush.
        /// </summary>
        private enum SpectralFlatnessTraceSecondaryPlots
        {
            UpperMask,
            LowerMask,

            // This is the one that determines how many plots exist.
            NumberOfSecondaryPlots,
        }

        private ISpectralFlatnessTrace SpectralFlatnessTrace { get; set; }

        public override void UpdateData(IEnumerable<int> selectedIndices)
        {
            Spectrum<float>[] dataForSelectedIndices = SpectralFlatnessTrace.GetTraceDataForSelectedIndices(selectedIndices);

            var freqSpan = 0.0;
            if (dataForSelectedIndices.Length > 0)
            {
                // The span is the sample count times the bin spacing, taken from the first
                // spectrum only; for example, 1001 samples at 10 kHz give 10.01 MHz. With no
                // selected data the span stays 0.
                freqSpan = dataForSelectedIndices[0].SampleCount * dataForSelectedIndices[0].FrequencyIncrement;
            }

            UpdateData(dataForSelectedIndices, freqSpan);
            // Cursors are refreshed after the new data is in place.
            UpdateCursors();
        }

        protected override void UpdatePlotLegend(IEnumerable<string> plotLegendLabels, IEnumerable<IPlotViewModel> plotViewModels)
        {
            // Skipping one item from each sequence pairs labels from the second onward with the
            // mask plots in order, so the main trace plot gets no legend entry.
            base.UpdatePlotLegend(plotLegendLabels.Skip(1), plotViewModels.Skip(1));
        }

        protected override void CreateGraphAxisViewModelAttributes()
        {
            // All attributes are added inside one BeginAddAttributes scope, which closes when the
            // using block disposes it.
            using (GraphConfigurationViewModel.BeginAddAttributes())
            {
                // Only a SpectrumGraphConfiguration gets Y-axis and X-axis attributes; any other
                // configuration leaves the scope empty.
                if (Trace.GraphConfiguration is SpectrumGraphConfiguration graphConfiguration)
                {
                    YAxisAutoScale = graphConfiguration.AutoScaleAttribute.CurrentValue ? RangeAdjuster.FitVisibleLoosely : RangeAdjuster.None;

                    GraphConfigurationViewModel.AddYAxisAttribute(
                        graphConfiguration.AutoScaleAttribute,
                        () =>
                        {
                            // Turning auto-scale on also reloads the data so the loose fit is
                            // applied to it. Turning it off sets no adjuster, so the range no
                            // longer follows the data.
                            if (graphConfiguration.AutoScaleAttribute.CurrentValue)
                            {
                                YAxisAutoScale = RangeAdjuster.FitVisibleLoosely;
                                UpdateData();
                            }
                            else
                            {
                                YAxisAutoScale = RangeAdjuster.None;
                            }
                        },
                        Strings.AutoScale);

                    // Edits to the minimum and to the maximum both go through UpdateYAxisRange.
                    GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMinimumAttribute, UpdateYAxisRange, Strings.YAxisMinimumValue);
                    GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMaximumAttribute, UpdateYAxisRange, Strings.YAxisMaximumValue);

                    GraphConfigurationViewModel.CreateXAxisViewModelAttributes(Trace.GraphConfiguration.XAxisGraphConfiguration);
                }
            }
        }

        private void UpdateDefaultTraceData()
        {
            // Uses the same span rule as UpdateData, but on the trace's default spectra; it runs
            // once, from the constructor.
            Spectrum<float>[] defaultTraceData = SpectralFlatnessTrace.GetDefaultTraceData();

            var freqSpan = 0.0;
            if (defaultTraceData.Length > 0)
            {
                freqSpan = defaultTraceData[0].SampleCount * defaultTraceData[0].FrequencyIncrement;
            }

            UpdateData(defaultTraceData, freqSpan);
            UpdateCursors();
        }
    }
}
