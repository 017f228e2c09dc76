/*
 * Shows the spectra of a spur trace as line plots, one plot per spectrum, and builds the Y axis
 * controls of its graph. The constructor starts with a single plot in the trace color and loads
 * data at once. Each later UpdateData call first grows the plot list to match the spectrum count,
 * then passes the spectra to the base class with a span of zero. The auto scale button turns on
 * loose fitting of the Y axis, then schedules an always-run hardware update that refreshes the
 * data and turns auto scale off again.
 */
using System;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class SpurTraceViewModel : BaseSpectrumTraceViewModel, ISpurTraceViewModel
    {
        public SpurTraceViewModel(ISpurTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            SpurTrace = trace;
            YAxisLabel = Strings.DbmLabel;
            var list = new NotifyingCollection<IPlotViewModel>();
            list.Add(PlotFactory.CreateLinePlotViewModel(TraceColor));
            PlotViewModels = list;
            UpdateData();
        }

        private ISpurTrace SpurTrace { get; set; }

        public override void UpdateData()
        {
            // Nothing is shown until the trace holds spectra; the plots are left as they are, and
            // UpdatePlots never reads a null array.
            if (SpurTrace.Spectrums is null)
            {
                return;
            }

            const double span = 0;
            // Plots must exist before the base overload spreads the spectra across them, so the
            // list is grown first.
            UpdatePlots();
            UpdateData(SpurTrace.Spectrums, span);
        }

        protected override void CreateGraphAxisViewModelAttributes()
        {
            SpectrumPowerGraphConfiguration<double> graphConfiguration;
            using (GraphConfigurationViewModel.BeginAddAttributes())
            {
                graphConfiguration = Trace.GraphConfiguration as SpectrumPowerGraphConfiguration<double>;

                GraphConfigurationViewModel.AddYAxisButtonAttribute(graphConfiguration.AutoScaleAttribute, () =>
                {
                    // The callback acts only when the button has set auto scale to true; turning
                    // it off does nothing here.
                    if (graphConfiguration.AutoScaleAttribute.CurrentValue)
                    {
                        YAxisAutoScale = RangeAdjuster.FitVisibleLoosely;
                        // Always update the data when performing an explicit autoscale action.
                        var action = new UpdateAction((Action)delegate
                       {
                           UpdateData();
                           // Auto scale and the adjuster are reset only after the refresh, so the
                           // refreshed data is drawn while loose fitting is still on.
                           graphConfiguration.AutoScaleAttribute.CurrentValue = false;
                           YAxisAutoScale = RangeAdjuster.None;
                       }, UpdateBehavior.AlwaysUpdate);

                        this.InstrumentViewModel.Instrument.UpdateHardwareWithAction(action);
                    }
                }, Resources.Strings.AutoScale);

                GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisRangeAttribute, UpdateYAxisRange, Resources.Strings.YAxisRange);
                // The maximum lock has no change callback; only range and maximum changes call
                // UpdateYAxisRange.
                GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMaximumValueLock, null, Resources.Strings.YAxisMaxLockToReference);
                GraphConfigurationViewModel.AddYAxisAttribute(graphConfiguration.YAxisMaximumAttribute, UpdateYAxisRange, Resources.Strings.YAxisMaximumValue);
                GraphConfigurationViewModel.CreateXAxisViewModelAttributes(graphConfiguration.XAxisGraphConfiguration);
            }
        }

        private void UpdatePlots()
        {
            int waveformCount = SpurTrace.Spectrums.Length;
            // Plots are only added here: equal counts return at once, and the loop below does
            // nothing when there are already more plots than spectra.
            if (PlotViewModels.Count == waveformCount)
            {
                return;
            }

            var brushes = PlotColorSelector.GetListOfPlotSolidColorBrushes(waveformCount);
            // Starts at the current plot count, so existing plots keep their brushes; for example,
            // two plots and four spectra add plots for indices 2 and 3.
            for (int i = PlotViewModels.Count; i < waveformCount; i++)
            {
                PlotViewModels.Add(PlotFactory.CreateLinePlotViewModel(brushes.ElementAt(i - 1)));
            }
        }
    }
}
