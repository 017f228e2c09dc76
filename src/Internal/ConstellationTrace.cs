using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Constellation trace: each data attribute holds complex waveforms, the measured symbols
    /// first and the reference points next, drawn on a fixed square from -2 to 2.
    /// </summary>
    internal sealed class ConstellationTrace : BaseTrace, IConstellationTrace
    {
        internal const double AxisLimit = 2.0;
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// Use this overload when the data source is dynamic; the repeated collection gives one
        /// constellation for each of its entries.
        /// </summary>
        public ConstellationTrace(
            IRepeatedAttributesCollection constellationTraceRepeatedAttributesCollection,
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
                  new EmptyPlotManager(constellationTraceRepeatedAttributesCollection))
        {
            _graphConfiguration = new DefaultGraphConfiguration(-AxisLimit, AxisLimit, Units.None, false, false, new DoubleXAxisGraphConfiguration(Units.None, 4));
        }

        /// <summary>
        /// Use this overload when the data source is a single attribute.
        /// </summary>
        public ConstellationTrace(
            IDriverAttribute constellationTraceAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange)
            : this(CreateDefaultTraceCollection(new List<IDriverAttribute> { constellationTraceAttribute }), attributesDeterminingTraceAvailability, label, nameForConfigurationExchange)
        {
        }

        /// <inheritdoc />
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// The legend labels are read from the first leaf attribute, one for each of its plots.
        /// </summary>
        public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceArrayAttributes(
            DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes(),
            attribute => (attribute as ComplexSingleEnumerableArrayAttribute)?.PlotLegendLabels);

        /// <summary>
        /// Gets the complex waveforms of the entry the selected indices name.
        /// </summary>
        public IEnumerable<GenericWaveform<ComplexSingle>> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            return CollectComplexWaveforms(DataAttributesCollection.CollectAttributes(selectedIndexValues));
        }

        /// <summary>
        /// Gets the complex waveforms of the first entry.
        /// </summary>
        public IEnumerable<GenericWaveform<ComplexSingle>> GetDefaultTraceData()
        {
            return CollectComplexWaveforms(DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes());
        }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new ConstellationTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Exports each entry as I and Q columns for every waveform.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            return CollectRepeatedTraceDataItem(TraceUtility.CreateComplexSingleArrayWaveforms, CreateComplexSingleArrayDataItem, parent);
        }

        private static IEnumerable<GenericWaveform<ComplexSingle>> CollectComplexWaveforms(IEnumerable<IDriverAttribute> attributes)
        {
            return attributes.SelectMany(TraceUtility.CreateComplexSingleArrayWaveforms).ToList();
        }

        private ComplexSingleArrayDataItem CreateComplexSingleArrayDataItem(IEnumerable<GenericWaveform<ComplexSingle>> waveforms, IDataItem parent)
        {
            return new ComplexSingleArrayDataItem(Label, waveforms, parent, "I", "Q");
        }
    }
}
