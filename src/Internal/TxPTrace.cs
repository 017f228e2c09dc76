/*
 * Builds a trace around one analog waveform driver attribute, which the constructor passes to the
 * base class as its only data attribute. The waveform property and the data-item collection both
 * read the first attribute collected for the current index and take its current value. Collection
 * yields at most one waveform data item under the given parent. It returns an empty list when
 * there is no attribute, when the attribute isn't viewable, or when the waveform holds no samples.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class TxPTrace : BaseAnalogPowerWaveformTrace, ITxPTrace
    {   
        public TxPTrace(
            IDriverAttribute analogWaveformAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange)
            : base(
                referenceLevelAttribute,
                attributesDeterminingTraceAvailability,
                supportsMarker,
                markerCollection,
                associatedMarkerTrace,
                label,
                nameForConfigurationExchange,
                new List<IDriverAttribute> { analogWaveformAttribute })
        { }

        /// <summary>
        /// ElementAt(0) throws if nothing is collected for the current index, so this getter has no
        /// empty-case fallback, unlike CollectTraceDataItems.
        /// </summary>
        public AnalogWaveform<float> AnalogWaveform
            => ((WaveformAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(index: 0)).CurrentValue;

        public override ITraceViewModel CreateTraceViewModel(
            IInstrumentViewModel instrumentViewModel)
            => new TxPTraceViewModel(this, Label, instrumentViewModel);
                
        /// <inheritdoc />
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var dataItems = new List<IDataItem>();

            var relevantDataAttributes = DataAttributesCollection.CollectAttributesForCurrentIndex(false);

            // Each early exit returns the same empty list, so callers get no item instead of an
            // exception.
            if (!relevantDataAttributes.Any())
            {
                return dataItems;
            }

            var dataAttribute = relevantDataAttributes.ElementAt(index: 0);

            if (!dataAttribute.Viewable)
            {
                return dataItems;
            }

            var analogWaveform = ((FloatWaveformAttribute)dataAttribute).CurrentValue;
            // A zero-sample waveform is handled like a non-viewable attribute, and no item is
            // added.
            if (analogWaveform.SampleCount == 0)
            {
                return dataItems;
            }

             // The item is attached to the caller's parent and labelled with the TXP resource
             // string.
             dataItems.Add(
                new AnalogWaveformDataItem<float>(
                    source: Strings.TXP,
                    waveformData: analogWaveform,
                    parent));

            return dataItems;
        }
    }
}
