/*
 * Shows an IQTTrace as two line plots, with a volt Y axis and a seconds X axis, both using SI
 * formatting to one decimal place. It loads the trace's default data during construction. Later
 * UpdateData calls load the data for the selected indices.
 */
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Converters;
using System.Collections.Generic;
using Strings = NationalInstruments.InstrumentFramework.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class IQTTraceViewModel :
        BaseAnalogWaveformTraceViewModel<double>
    {
        const int DecimalPlaces = 1;
        private IQTTrace trace;
        public IQTTraceViewModel(IQTTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel, null)
        {
            this.trace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreateLinePlotViewModel(TraceColor, 1),
                PlotFactory.CreateLinePlotViewModel(PlotColorSelector.GetPlotSolidColorBrush(), 0)
            };

            YAxisLabel = Strings.V;
            XAxisLabel = Strings.S;
            YAxisValueFormatter = new AxisSIValueFormatter(DecimalPlaces);
            XAxisTimeValueFormatter = new AxisSIValueFormatter(DecimalPlaces);

            UpdatePlotLegend(trace.PlotLegendLabels, PlotViewModels);
            // Fills the plots at construction, so the graph shows data before any UpdateData call.
            UpdateDefaultTraceData();
        }

        /// <summary>
        /// X values come from each waveform's precision timing rather than from sample indices.
        /// </summary>
        public override AxisDataSource XAxisDataSource
        {
            get
            {
                return AxisDataSource.WaveformTimingData;
            }
        }

        /// <summary>
        /// A null selection is passed straight through to the trace's index lookup.
        /// </summary>
        public override void UpdateData(IEnumerable<int> selectedIndices = null)
        {
           base.UpdateData(trace.GetTraceDataForSelectedIndices(selectedIndices));
        }

        private void UpdateDefaultTraceData()
        {
            var waveforms = trace.GetDefaultTraceData();
            base.UpdateData(waveforms);
        }
    }
}
