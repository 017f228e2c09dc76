using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Subblock in-band emissions trace: each data attribute holds one analog waveform for each
    /// carrier of the subblock, and its carriers are drawn one after the other as one point
    /// waveform, the emissions first and the mask next.
    /// </summary>
    internal sealed class SubblockInBandEmissionsTrace : BaseAnalogWaveformTrace, ISubblockInBandEmissionsTrace
    {
        private const double DefaultYAxisMinimum = -100.0;
        private const double DefaultYAxisMaximum = 0.0;

        /// <summary>
        /// Use this overload when the emissions and the carrier settings come from a repeated
        /// collection.
        /// </summary>
        public SubblockInBandEmissionsTrace(
            IRepeatedAttributesCollection subblockEmissionsTraceRepeatedAttributesCollection,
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
                  subblockEmissionsTraceRepeatedAttributesCollection,
                  CreateGraphConfiguration())
        {
        }

        /// <summary>
        /// Use this overload when the emissions and the masks of the carriers come from two array
        /// attributes that list the carriers in the same order.
        /// </summary>
        public SubblockInBandEmissionsTrace(
            IDriverAttribute emissionsTracesAttribute,
            IDriverAttribute emissionsMaskTracesAttribute,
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
                  new List<IDriverAttribute> { emissionsTracesAttribute, emissionsMaskTracesAttribute },
                  CreateGraphConfiguration())
        {
        }

        /// <summary>
        /// Gets the X axis label; the carriers' resource blocks are counted along the X axis.
        /// </summary>
        public string XAxisLabel => Strings.ResourceBlock;

        /// <summary>
        /// One legend label for each data attribute of the first entry.
        /// </summary>
        public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceAttributes(DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes());

        /// <summary>
        /// Gets one point waveform for each data attribute of the entry the selected indices name.
        /// </summary>
        public IEnumerable<PointWaveform> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            return CreatePointWaveforms(DataAttributesCollection.CollectAttributes(selectedIndexValues));
        }

        /// <summary>
        /// Gets one point waveform for each data attribute of the first entry.
        /// </summary>
        public IEnumerable<PointWaveform> GetDefaultTraceData()
        {
            return CreatePointWaveforms(DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes());
        }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new SubblockInBandEmissionsTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Exports the carriers' waveforms of each entry.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            return CollectRepeatedTraceDataItem(CreateAnalogWaveforms, CreateAnalogWaveformDataItem, parent);
        }

        /// <summary>
        /// The emissions are in dB against a resource block index.
        /// </summary>
        private static DefaultGraphConfiguration CreateGraphConfiguration()
        {
            return new DefaultGraphConfiguration(DefaultYAxisMinimum, DefaultYAxisMaximum, Units.dB, true, true, new DoubleXAxisGraphConfiguration(Units.None, 4));
        }

        /// <summary>
        /// Places the samples of the carriers one after the other: the X value of a sample is its
        /// position counted over all carriers, so carriers of 3 and 2 samples give X 0 to 4.
        /// Attributes without waveforms give no point waveform.
        /// </summary>
        private static IEnumerable<PointWaveform> CreatePointWaveforms(IEnumerable<IDriverAttribute> attributes)
        {
            var pointWaveforms = new List<PointWaveform>();
            foreach (var attribute in attributes)
            {
                var samples = CreateAnalogWaveforms(attribute).SelectMany(waveform => waveform.GetRawData()).ToList();
                if (samples.Any())
                {
                    pointWaveforms.Add(new PointWaveform(attribute.Label, samples.Select((sample, index) => new Point(index, sample)).ToArray()));
                }
            }

            return pointWaveforms;
        }
    }
}
