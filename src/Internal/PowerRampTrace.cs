/*
 * Exposes a power-ramp trace backed by one waveform-array driver attribute, shown on a graph in
 * percent with an x axis in seconds. Every read goes through the data attribute collection for the
 * current index. The waveform property returns the first collected attribute's value, and legend
 * labels are gathered from each collected attribute. Data-item collection merges all non-empty
 * waveforms into a single item. The trace also creates its matching view model.
 */
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class PowerRampTrace : BaseAnalogWaveformTrace, IPowerRampTrace
    {
        /// <summary>
        /// Wraps the single waveform attribute in a one-element list, passing it to the base class
        /// as the trace's only data attribute.
        /// </summary>
        public PowerRampTrace(
            IDriverAttribute waveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  new List<IDriverAttribute>()
                      {
                          waveformAttribute
                      },
                  new DefaultGraphConfiguration(
                      0.0,
                      200.0,
                      Units.PercentSimple,
                      true,
                      false,
                      new AnalogDoubleXAxisGraphConfiguration(
                          Units.SecondsSimple,
                          4)))
        {
        }

        public AnalogWaveform<float>[] AnalogWaveforms
        {
            get
            {
                // Takes the first attribute collected for the current index; Enumerable.ElementAt
                // throws when nothing is collected.
                return ((WaveformArrayAttribute<float>)this.DataAttributesCollection
                    .CollectAttributesForCurrentIndex(false)
                    .ElementAt(0))
                    .CurrentValue;
            }
        }

        public override IEnumerable<string> PlotLegendLabels
        {
            get
            {
                // Each collected attribute contributes its own legend labels, and the helper
                // combines them into one sequence.
                return CollectPlotLegendLabelsFromTraceArrayAttributes(
                    DataAttributesCollection.CollectAttributesForCurrentIndex(false),
                    attribute =>
                    {
                        return ((FloatWaveformArrayAttribute)attribute).PlotLegendLabels;
                    });
            }
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var dataAttributes = DataAttributesCollection.CollectAttributesForCurrentIndex(false);

            // When the current index has no attributes, an empty sequence is returned instead of
            // an empty data item.
            if (!dataAttributes.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            List<AnalogWaveform<float>> allwaveformsList = new List<AnalogWaveform<float>>();
            int k = 0;

            foreach (var attribute in dataAttributes)
            {
                foreach (var waveform in ((FloatWaveformArrayAttribute)dataAttributes.ElementAt(k)).CurrentValue)
                {
                    // Zero-sample waveforms are dropped: if two attributes hold waveforms of 100,
                    // 0 and 50 samples, the list keeps the 100-sample and 50-sample ones.
                    if (waveform.SampleCount > 0)
                    {
                        allwaveformsList.Add(waveform);
                    }
                }
                k++;
            }

            // When every waveform was empty, no data item is produced.
            if (!allwaveformsList.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            // All kept waveforms from every attribute go into one data item under the trace label,
            // attached to the caller's parent item.
            return new AnalogWaveformDataItem<float>(Label, allwaveformsList, parent).ToEnumerable();
        }

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new PowerRampTraceViewModel(this, Label, instrumentViewModel);
        }
    }
}
