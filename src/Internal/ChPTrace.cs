/*
 * Exposes a channel-power spectrum, read from one driver attribute, as a trace. The constructor
 * hands that attribute to the base class as its only data attribute. Spectrum reads it back for
 * the current index, and the trace builds both its data items and a ChPTraceViewModel from it.
 */
using System.Collections.Generic;
using System.Linq;
using Res = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class ChPTrace : BaseSpectrumPowerTrace, IChPTrace
    {
        /// <summary>
        ///  Constructs ChPTrace
        /// </summary>
        public ChPTrace(
            IDriverAttribute spectrumAttribute,
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange)
            : base(
                  centerFrequencyAttribute,
                  referenceLevelAttribute,
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  new[] { spectrumAttribute })
        { }

        public NationalInstruments.Spectrum<float> Spectrum
        {
            get
            {
                // The first collected attribute is cast as the spectrum because the base
                // constructor was given a single-element array holding only the spectrum
                // attribute.
                var attributes = DataAttributesCollection.CollectAttributesForCurrentIndex(false);

                return ((SpectrumAttribute<float>)attributes.ElementAt(0)).CurrentValue;
            }
        }

        /// <inheritdoc cref="IResult.CollectTraceDataItems"/>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            // Index 0 points at that same spectrum attribute, labelled with the localized spectrum
            // string.
            return CreateSpectrumWaveformDataItem(
                0,
                parent,
                Res.Spectrum);
        }

        /// <inheritdoc/>
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            // The view model pulls Spectrum from this trace on each update.
            return new ChPTraceViewModel(this, "ChP Spectrum Trace", instrumentViewModel);
        }
    }
}
