/*
 * Models a trace of unused tone error means as float analog waveforms read from one driver
 * attribute, graphed as percent against seconds with a default Y range of 0 to 100 and auto scale
 * supported and on. Waveforms, legend labels and exported data items all come from the attributes
 * that the data collection returns for its current index. CreateTraceViewModel pairs the trace
 * with its own view model for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using AnalogWaveformArrayAttribute = NationalInstruments.InstrumentFramework.RFSigAn.Common.WaveformArrayAttribute<float>;

    internal sealed class UnusedToneErrorMeanTrace : BaseAnalogWaveformTrace, IUnusedToneErrorMeanTrace
    {
        /// <summary>
        /// The single waveform attribute becomes the whole data attribute list, while the
        /// availability attributes, marker collection and graph configuration go to the base class.
        /// </summary>
        public UnusedToneErrorMeanTrace(IDriverAttribute waveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label, string nameForConfigurationExchange)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1L,
                  label,
                  nameForConfigurationExchange,
                  new List<IDriverAttribute>() { waveformAttribute },
                  new DefaultGraphConfiguration(0.0, 100.0, Units.PERCENT, true, true, new AnalogDoubleXAxisGraphConfiguration(Units.SECONDS, 0)))
        {
        }

        public AnalogWaveform<float>[] AnalogWaveforms
        {
            get
            {
                // Reads only the first attribute for the current index; ElementAt throws when that
                // collection is empty.
                return ((AnalogWaveformArrayAttribute)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(0)).CurrentValue;
            }
        }

        public override IEnumerable<string> PlotLegendLabels
        {
            get
            {
                IEnumerable<IDriverAttribute> attributesForCurrentIndex = DataAttributesCollection.CollectAttributesForCurrentIndex(false);
                return BaseTrace.CollectPlotLegendLabelsFromTraceArrayAttributes(attributesForCurrentIndex, attribute => ((FloatWaveformArrayAttribute)attribute).PlotLegendLabels);
            }
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            IEnumerable<IDriverAttribute> attributesForCurrentIndex = DataAttributesCollection.CollectAttributesForCurrentIndex(false);
            // The early return keeps the do-while below from reading element 0 of an empty
            // collection, since a do-while always runs its body once.
            if (!attributesForCurrentIndex.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            List<AnalogWaveform<float>> analogWaveformList = new List<AnalogWaveform<float>>();
            int index = 0;
            do
            {
                foreach (AnalogWaveform<float> analogWaveform in ((FloatWaveformArrayAttribute)attributesForCurrentIndex.ElementAt<IDriverAttribute>(index)).CurrentValue)
                {
                    // Empty waveforms are dropped; for example, two attributes holding waveforms
                    // of 100, 0 and 50 samples give a list of two.
                    if (analogWaveform.SampleCount > 0)
                    {
                        analogWaveformList.Add(analogWaveform);
                    }
                }

                ++index;
            }
            while (index < attributesForCurrentIndex.Count());

            // No data item is made when every waveform was empty.
            if (!analogWaveformList.Any<AnalogWaveform<float>>())
            {
                return Enumerable.Empty<IDataItem>();
            }

            // All kept waveforms from every attribute go into one data item under the trace label,
            // parented to the caller's item.
            return new AnalogWaveformDataItem<float>(Label, analogWaveformList, parent).ToEnumerable();
        }

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new UnusedToneErrorMeanTraceViewModel(this, Label, instrumentViewModel);
        }
    }
}
