/*
 * Adds a reference level to a spectrum trace and builds a power graph configuration around it. One
 * constructor wraps a plain sequence of data attributes in a DefaultTraceDataAttributesCollection
 * and forwards to the other, which stores the reference-level driver attribute and calls
 * Initialize. Each UpdateResults queries the driver's reference level and copies it into a
 * result-only attribute before the base results are updated. CreateGraphConfiguration passes that
 * attribute to the graph configuration as the source of its default Y maximum, and Clear resets
 * it.
 */
using NationalInstruments.InstrumentFramework.Plugins;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal abstract class BaseSpectrumPowerTrace : BaseSpectrumTrace, IBaseSpectrumPowerTrace
    {
        /// <summary>
        /// The Y span in dB that new graph configurations start with.
        /// </summary>
        protected const double DefaultRange = 120;
        /// <summary>
        /// A driver attribute that is queried anew on each result update; it must be a
        /// DoubleAttribute, as UpdateResults casts it.
        /// </summary>
        private readonly IDriverAttribute _referenceLevelAttribute;

        protected BaseSpectrumPowerTrace(
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange,
            IEnumerable<IDriverAttribute> dataAttributesCollection,
            SpectrumPowerGraphConfiguration<double> spectrumGraphConfiguration = null)
            : this(
                  centerFrequencyAttribute,
                  referenceLevelAttribute,
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  CreateDefaultTraceCollection(dataAttributesCollection),
                  spectrumGraphConfiguration)
        {
        }

        protected BaseSpectrumPowerTrace(
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange,
            IRepeatedAttributesCollection dataAttributesCollection,
            SpectrumPowerGraphConfiguration<double> graphConfiguration = null)
            : base(
                  centerFrequencyAttribute,
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  dataAttributesCollection,
                  graphConfiguration)
        {
            _referenceLevelAttribute = referenceLevelAttribute;
            Initialize();
        }

        /// <summary>
        /// Returns the value copied during the last UpdateResults, not a live driver read.
        /// </summary>
        public double ReferenceLevel
        {
            get
            {
                return ReferenceLevelResultAttribute.CurrentValue;
            }
        }

        public override IGraphConfiguration GraphConfiguration
        {
            get
            {
                return this.SpectrumGraphConfiguration;
            }
        }

        protected IGraphConfiguration SpectrumGraphConfiguration { get; set; }

        protected IDoubleAttribute ReferenceLevelResultAttribute { get; private set; }

        public void Initialize()
        {
            // Created before the base initialization runs; CreateGraphConfiguration hands this
            // attribute to the graph configuration, so it must exist first.
            ReferenceLevelResultAttribute = ResultOnlyAttributeFactory.CreateDoubleResultAttribute();
            base.Initialize();
        }

        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // The query comes before the cast read, so the copied value reflects the driver's
            // current reference level.
            this._referenceLevelAttribute.Query(driverOperations, null);
            ReferenceLevelResultAttribute.CurrentValue = ((DoubleAttribute)this._referenceLevelAttribute).CurrentValue;
            base.UpdateResults(driverOperations, collectionManager);
        }

        public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // Holds the base attributes, then the reference-level result, then the graph
            // configuration's attributes.
            var attributes = new List<IAttribute>(base.CollectSynchronizedAttributes())
            {
                ReferenceLevelResultAttribute,
            };

            attributes.AddRange(this.SpectrumGraphConfiguration.CollectSynchronizedAttributes());

            return attributes;
        }

        public override void Clear()
        {
            // The reference-level result goes back to its default before the base trace is
            // cleared.
            ReferenceLevelResultAttribute.ResetValueToDefault();
            base.Clear();
        }

        protected override void CreateGraphConfiguration()
        {
            // The graph configuration uses a 120 dB span, a maximum in dBm tied to the
            // reference-level result, and an x axis in MHz.
            this.SpectrumGraphConfiguration = new SpectrumPowerGraphConfiguration<double>(
                DefaultRange,
                ReferenceLevelResultAttribute,
                DefaultFrequencyAxisType,
                Units.dBm,
                new SpectrumXAxisGraphConfiguration(DefaultFrequencyAxisType, Units.MHz, 4));
        }

        private static IRepeatedAttributesCollection CreateDefaultTraceCollection(IEnumerable<IDriverAttribute> dataAttributes)
        {
            return new DefaultTraceDataAttributesCollection(dataAttributes);
        }
    }
}
