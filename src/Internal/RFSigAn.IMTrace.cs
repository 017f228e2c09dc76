/*
 * Presents intermodulation results as a spectrum power trace backed by one spectrum-array
 * attribute, with the center frequency and reference level handed to the base class. The Spectrums
 * property reads that array for the current index. Data export and the view model both build on
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class IMTrace : BaseSpectrumPowerTrace, IIMTrace
    {
        public IMTrace(IDriverAttribute spectrumArrayAttribute,
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange)
            : base(
                centerFrequencyAttribute,
                referenceLevelAttribute,
                attributesDeterminingTraceAvailability,
                false,
                new DefaultMarkerCollection(),
                -1,
                label,
                nameForConfigurationExchange,
                new List<IDriverAttribute> { spectrumArrayAttribute }, null)
        {
        }

        public Spectrum<float>[] Spectrums
        {
            get
            {
                // Only the first attribute for the current index is used; ElementAt throws if none
                // is collected.
                return DataAttributesCollection.CollectAttributesForCurrentIndex()
                    .ElementAt(0).To<SpectrumArrayAttribute<float>>().CurrentValue;
            }
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            // Index 0 refers to the single spectrum-array attribute passed to the base
            // constructor.
            return CreateSpectrumWaveformArrayDataItem(0, parent, Strings.IM);
        }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            // The view model gets a fixed label here rather than the trace's Label.
            return new IMTraceViewModel(this, "IM Trace", instrumentViewModel);
        }
    }
}
