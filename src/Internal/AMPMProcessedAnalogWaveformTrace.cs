/*
 * Presents a waveform-array result produced inside the plugin as a trace on a fixed -1 to 1 V
 * graph with a seconds x-axis. ProcessedWaveforms reads the first data attribute's array for the
 * view model, and legend labels come from every data attribute. CollectTraceDataItems flattens the
 * non-empty waveforms of all attributes into a single data item.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Analog Waveform Trace where the result is generated as part of this plugin.
    /// </summary>
    internal sealed class AMPMProcessedAnalogWaveformTrace : BaseAnalogWaveformTrace, IAMPMProcessedAnalogWaveformTrace
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AMPMProcessedAnalogWaveformTrace"/> class.
        /// </summary>
        public AMPMProcessedAnalogWaveformTrace(IDriverAttribute processedWaveformAttribute, IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, string label, string nameForConfigurationExchange)
            : base(attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), -1L, label, nameForConfigurationExchange, new List<IDriverAttribute>() { processedWaveformAttribute }, new DefaultGraphConfiguration(-1.0, 1.0, Units.Volts, true, true, new AnalogDoubleXAxisGraphConfiguration(Units.Seconds, 4)))
        {

        }
        /// <summary>
        /// Reads only the first attribute for the current index; ElementAt(0) throws if there is
        /// none.
        /// </summary>
        public AnalogWaveform<float>[] ProcessedWaveforms => ((WaveformArrayAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(0)).CurrentValue;

        public override IEnumerable<string> PlotLegendLabels
        {
            get
            {
               // Each attribute is cast to FloatWaveformArrayAttribute to read its own legend
               // labels, which the helper combines.
               return CollectPlotLegendLabelsFromTraceArrayAttributes(DataAttributesCollection.CollectAttributesForCurrentIndex(false), attribute => ((FloatWaveformArrayAttribute)attribute).PlotLegendLabels);
            }
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var traceAttributes = DataAttributesCollection.CollectAttributesForCurrentIndex(false);
            if (!traceAttributes.Any())
            {
                // No data attributes for the current index means there is nothing to export.
                return System.Linq.Enumerable.Empty<IDataItem>();
            }

            // Waveforms with zero samples are dropped; for example, arrays [3 samples, 0 samples]
            // and [5 samples] from two attributes give one data item holding two waveforms.
            var traceDataItemList = new List<AnalogWaveform<float>>();
            foreach (var attribute in traceAttributes)
            {
                // Every element must be a FloatWaveformArrayAttribute.
                var waveformArrayAttribute = (FloatWaveformArrayAttribute)attribute;
                var traceData = waveformArrayAttribute.CurrentValue;
                var validTraceDataList = from waveform in traceData
                                         where waveform.SampleCount > 0
                                         select waveform;
                foreach (var validWaveform in validTraceDataList)
                {
                    traceDataItemList.Add(validWaveform);
                }
            }

            // If every waveform was empty, no data item is returned, rather than one holding an
            // empty list.
            if (!traceDataItemList.Any())
            {
                return System.Linq.Enumerable.Empty<IDataItem>();
            }

            return new AnalogWaveformDataItem<float>(this.Label, traceDataItemList, parent).ToEnumerable();
        }

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new AMPMProcessedAnalogWaveformTraceViewModel(this, this.Label, instrumentViewModel);
        }
    }
}
