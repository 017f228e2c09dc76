using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Base of the traces that show spectra. The center frequency used for the fetched data is
    /// kept with the results, and the graph configuration is built by Initialize, which the
    /// derived constructors call once their own state is set.
    /// </summary>
    internal abstract class BaseSpectrumTrace : BaseTrace, IBaseSpectrumTrace
    {
        private const double DefaultYAxisMinimum = -20;
        private const double DefaultYAxisMaximum = 20;
        private readonly IDriverAttribute _centerFrequencyAttribute;
        private IGraphConfiguration _graphConfiguration;

        protected BaseSpectrumTrace(
            IDriverAttribute centerFrequencyAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange,
            IEnumerable<IDriverAttribute> dataAttributesCollection,
            IGraphConfiguration graphConfiguration = null)
            : this(
                  centerFrequencyAttribute,
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  CreateDefaultTraceCollection(dataAttributesCollection),
                  graphConfiguration)
        {
        }

        protected BaseSpectrumTrace(
            IDriverAttribute centerFrequencyAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange,
            IRepeatedAttributesCollection dataAttributesCollection,
            IGraphConfiguration graphConfiguration = null)
            : base(
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(dataAttributesCollection))
        {
            _centerFrequencyAttribute = centerFrequencyAttribute;
            _graphConfiguration = graphConfiguration;
            CenterFrequencyResultAttribute = ResultOnlyAttributeFactory.CreateDoubleResultAttribute();
        }

        /// <summary>
        /// Gets the center frequency used for the fetched data.
        /// </summary>
        public double CenterFrequency => CenterFrequencyResultAttribute.CurrentValue;

        /// <summary>
        /// Gets the frequency axis type shown first; relative to the center frequency unless a
        /// trace chooses otherwise.
        /// </summary>
        public virtual FrequencyAxisTypeEnum DefaultFrequencyAxisType => FrequencyAxisTypeEnum.Relative;

        /// <summary>
        /// Gets the graph configuration given at construction or built by Initialize.
        /// </summary>
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// Gets the center frequency that goes with the fetched data.
        /// </summary>
        protected IDoubleAttribute CenterFrequencyResultAttribute { get; }

        /// <summary>
        /// Reads the center frequency before the data, so both describe the same measurement.
        /// </summary>
        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            _centerFrequencyAttribute.Query(driverOperations, null);
            CenterFrequencyResultAttribute.CurrentValue = ((DoubleAttribute)_centerFrequencyAttribute).CurrentValue;
            base.UpdateResults(driverOperations, collectionManager);
        }

        /// <summary>
        /// Adds the center frequency to the data attributes.
        /// </summary>
        public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new List<IAttribute>(base.CollectSynchronizedAttributes()) { CenterFrequencyResultAttribute };
        }

        /// <summary>
        /// Resets the center frequency together with the trace data.
        /// </summary>
        public override void Clear()
        {
            CenterFrequencyResultAttribute.ResetValueToDefault();
            base.Clear();
        }

        /// <summary>
        /// Gets the spectra of a viewable spectrum or spectrum array attribute that hold samples;
        /// any other attribute gives none.
        /// </summary>
        protected static IEnumerable<Spectrum<float>> CreateSpectrumWaveforms(IAttribute attribute)
        {
            if (attribute == null || !attribute.Viewable)
            {
                return Enumerable.Empty<Spectrum<float>>();
            }

            if (attribute is SpectrumAttribute<float> spectrumAttribute)
            {
                var spectrum = spectrumAttribute.CurrentValue;
                return spectrum != null && spectrum.SampleCount > 0 ? new[] { spectrum } : Enumerable.Empty<Spectrum<float>>();
            }

            if (attribute is SpectrumArrayAttribute<float> spectrumArrayAttribute && spectrumArrayAttribute.CurrentValue != null)
            {
                return spectrumArrayAttribute.CurrentValue.Where(spectrum => spectrum != null && spectrum.SampleCount > 0).ToList();
            }

            return Enumerable.Empty<Spectrum<float>>();
        }

        /// <summary>
        /// Builds the graph configuration; call it once the state the configuration uses is set.
        /// </summary>
        protected void Initialize()
        {
            CreateGraphConfiguration();
        }

        /// <summary>
        /// Keeps the graph configuration given at construction, or builds a dB spectrum graph on
        /// the default frequency axis type.
        /// </summary>
        protected virtual void CreateGraphConfiguration()
        {
            _graphConfiguration ??= new SpectrumGraphConfiguration(
                DefaultYAxisMinimum,
                DefaultYAxisMaximum,
                DefaultFrequencyAxisType,
                Units.dB,
                true,
                new SpectrumXAxisGraphConfiguration(DefaultFrequencyAxisType, Units.MHz, 4));
        }

        /// <summary>
        /// Creates the data item that exports the given spectra under the trace label.
        /// </summary>
        protected SpectrumWaveformDataItem<float> CreateSpectrumDataItem(IEnumerable<Spectrum<float>> spectra, IDataItem parent)
        {
            return new SpectrumWaveformDataItem<float>(Label, spectra, parent);
        }

        /// <summary>
        /// Exports the spectrum of the data attribute at the given position.
        /// </summary>
        protected IEnumerable<IDataItem> CreateSpectrumWaveformDataItem(int index, IDataItem parent, string source)
        {
            return CreateSpectrumDataItems(new[] { index }, parent, source);
        }

        /// <summary>
        /// Exports the spectra of the data attributes at the given positions together; positions
        /// past the last attribute are skipped.
        /// </summary>
        protected IEnumerable<IDataItem> CreateSpectrumArrayWaveformDataItem(IEnumerable<int> indices, IDataItem parent, string source)
        {
            return CreateSpectrumDataItems(indices, parent, source);
        }

        /// <summary>
        /// Exports all spectra of the spectrum array attribute at the given position together.
        /// </summary>
        protected IEnumerable<IDataItem> CreateSpectrumWaveformArrayDataItem(int index, IDataItem parent, string source)
        {
            return CreateSpectrumDataItems(new[] { index }, parent, source);
        }

        /// <summary>
        /// Gathers the spectra of the attributes at the given positions of the current entry into
        /// one item; gives no item when there is no spectrum to export.
        /// </summary>
        private IEnumerable<IDataItem> CreateSpectrumDataItems(IEnumerable<int> indices, IDataItem parent, string source)
        {
            var attributes = DataAttributesCollection.CollectAttributesForCurrentIndex(false).ToList();
            var spectra = indices.Where(index => index >= 0 && index < attributes.Count)
                                 .SelectMany(index => CreateSpectrumWaveforms(attributes[index]))
                                 .ToList();
            if (!spectra.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            return new[] { new SpectrumWaveformDataItem<float>(source, spectra, parent) };
        }
    }
}
