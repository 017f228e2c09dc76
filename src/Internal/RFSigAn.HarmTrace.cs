/*
 * Presents harmonic results as a trace built on a single waveform-array attribute, which is passed
 * to the base class as its only data attribute. Consumers read the waveforms directly through
 * AnalogWaveforms. CollectTraceDataItems returns one data item labelled Harmonics, or nothing when
 * there is no data. CreateTraceViewModel builds a HarmTraceViewModel for display.
 */
using System.Collections.Generic;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.Core;
using NationalInstruments;
using System.Linq;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class HarmTrace : BaseAnalogPowerWaveformTrace, IHarmTrace
    {
        public HarmTrace(
            IDriverAttribute analogWaveformArrayAttribute,
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange)
            :
                base(
                    referenceLevelAttribute,
                    attributesDeterminingTraceAvailability,
                    false,
                    new DefaultMarkerCollection(),
                    -1,
                    label,
                    nameForConfigurationExchange,
                     new List<IDriverAttribute> { analogWaveformArrayAttribute })
        {
        }

        public AnalogWaveform<float>[] AnalogWaveforms
        {
            get
            {
                // Only the first attribute for the current index is read, so the collection must
                // hold at least one; ElementAt throws when it is empty.
                return DataAttributesCollection
                    .CollectAttributesForCurrentIndex(false).ElementAt(0).To<WaveformArrayAttribute<float>>().CurrentValue;
            }
        }

        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // Nothing is added to the base update; the override only defers to it.
            base.UpdateResults(driverOperations, collectionManager);
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var attributes = DataAttributesCollection.CollectAttributesForCurrentIndex();
            // Each of the three early exits yields an empty sequence, so callers get no data item
            // when there is no attribute, when the attribute is not viewable, or when its waveform
            // array is empty.
            if (!attributes.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            var analogWaveformAttribute = attributes.ElementAt(0).To<FloatWaveformArrayAttribute>();

            if (!analogWaveformAttribute.Viewable)
            {
                return Enumerable.Empty<IDataItem>();
            }

            var analogWaveformsToPlot = analogWaveformAttribute.CurrentValue;

            if (!analogWaveformsToPlot.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            // All waveforms in the array go into one data item, rather than one item per waveform.
            return new AnalogWaveformDataItem<float>(Strings.Harmonics, analogWaveformsToPlot, true, parent).ToEnumerable();
        }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new HarmTraceViewModel(this, Label, instrumentViewModel);
        }
    }
}
