/*
 * A spur trace holding an array of spectra, one per range, with markers off, an empty marker
 * collection and absolute frequency as the default axis type. Its graph configuration is a
 * spectrum power configuration in dBm over a plain hertz X axis. For export it reads the spectrum
 * array for the current index and a range index attribute. A value of -1 gives one data item per
 * spectrum, tagged with its position. Any other value gives a single item for the whole array,
 * tagged with that index.
 */
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary> Represents the Spur Trace </summary>
    internal sealed class SpurTrace : BaseSpectrumPowerTrace, ISpurTrace
    {
        /// <summary>
        /// Read as an IntegerAttribute when data items are collected; -1 there means all ranges.
        /// </summary>
        private readonly IDriverAttribute _traceRangeIndexAttribute;

        public SpurTrace(
            IDriverAttribute spectrumArrayAttribute,
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            IDriverAttribute traceRangeIndexAttribute,
            string label,
            string nameForConfigurationExchange)
            : base(
                  centerFrequencyAttribute: centerFrequencyAttribute,
                  referenceLevelAttribute: referenceLevelAttribute,
                  attributesDeterminingTraceAvailability: attributesDeterminingTraceAvailability,
                  supportsMarker: false,
                  markerCollection: new DefaultMarkerCollection(),
                  associatedMarkerTrace: -1,
                  label: label,
                  nameForConfigurationExchange: nameForConfigurationExchange,
                  dataAttributesCollection: new List<IDriverAttribute>() { spectrumArrayAttribute },
                  spectrumGraphConfiguration: null)
        {
            _traceRangeIndexAttribute = traceRangeIndexAttribute;
        }

        public Spectrum<float>[] Spectrums => ((SpectrumArrayAttribute<float>)this.DataAttributesCollection.CollectAttributesForCurrentIndex().ElementAt(0)).CurrentValue;

        /// <summary>
        /// Also passed to the graph configuration built in CreateGraphConfiguration.
        /// </summary>
        public override FrequencyAxisTypeEnum DefaultFrequencyAxisType => FrequencyAxisTypeEnum.Absolute;

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new SpurTraceViewModel(this, "Spur Spectrum Trace", instrumentViewModel);
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            this.CreateSpectrumWaveformArrayDataItem(0, parent, Strings.Spur);

            var list = this.DataAttributesCollection.CollectAttributesForCurrentIndex();
            // With no attribute for the current index, the result is an empty sequence.
            if (!list.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            // Converted to an array so that Any, Length and indexing below don't rerun the
            // conversion.
            var spectrums = BaseSpectrumTrace.CreateSpectrumWaveforms(list.First() as FloatSpectrumArrayAttribute).ToArray();
            if (!spectrums.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            // The cast requires the range index attribute to be an IntegerAttribute.
            var rangeIndex = ((IntegerAttribute)_traceRangeIndexAttribute).CurrentValue;

            // For example, rangeIndex 2 gives one item holding all the spectra with a Range header
            // of 2, while -1 with three spectra gives three items with headers 0, 1 and 2.
            if (rangeIndex != -1)
            {
                var spectrumWaveformDataItem = new SpectrumWaveformDataItem<float>(Strings.Spur, spectrums, parent);
                spectrumWaveformDataItem.CustomHeaders.Add(new TabularDataItemRow("Range", rangeIndex.ToString()));

                return new[] { spectrumWaveformDataItem };
            }
            else
            {
                var spectrumWaveformDataItems = new List<SpectrumWaveformDataItem<float>>();

                for (var index = 0; index < spectrums.Length; index++)
                {
                    var spectrumWaveformDataItem = new SpectrumWaveformDataItem<float>(Strings.Spur, spectrums[index], parent);
                    spectrumWaveformDataItem.CustomHeaders.Add(new TabularDataItemRow("Range", index.ToString()));

                    spectrumWaveformDataItems.Add(spectrumWaveformDataItem);
                }

                return spectrumWaveformDataItems;
            }
        }

        protected override void CreateGraphConfiguration()
        {
            // The Y axis is in dBm, and the X axis is in hertz with 4 digits.
            SpectrumGraphConfiguration = new SpectrumPowerGraphConfiguration<double>(
                DefaultRange,
                ReferenceLevelResultAttribute,
                DefaultFrequencyAxisType,
                Units.DecibelMilliwatts,
                new DoubleXAxisGraphConfiguration(Units.Hertz, 4));
        }
    }
}
