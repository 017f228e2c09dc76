using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Base of the analog waveform traces that show power; the top of the Y axis can be locked to
    /// the reference level that was used for the fetched data.
    /// </summary>
    internal abstract class BaseAnalogPowerWaveformTrace : BaseAnalogWaveformTrace, IBasePowerWaveformTrace
    {
        protected const double DefaultRange = 120;
        private readonly IDriverAttribute _referenceLevelAttribute;
        private readonly AnalogPowerGraphConfiguration _powerGraphConfiguration;

        protected BaseAnalogPowerWaveformTrace(
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange,
            IEnumerable<IDriverAttribute> dataAttributesCollection,
            double defaultRange = DefaultRange,
            Units unit = Units.DecibelMilliwatts)
            : this(
                  referenceLevelAttribute,
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  CreateDefaultTraceCollection(dataAttributesCollection),
                  defaultRange,
                  unit)
        {
        }

        protected BaseAnalogPowerWaveformTrace(
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange,
            IRepeatedAttributesCollection dataAttributesCollection,
            double defaultRange = DefaultRange,
            Units unit = Units.DecibelMilliwatts)
            : base(
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  dataAttributesCollection,
                  null)
        {
            _referenceLevelAttribute = referenceLevelAttribute;
            // The result attribute must exist before the graph configuration, which follows it.
            ReferenceLevelResultAttribute = ResultOnlyAttributeFactory.CreateDoubleResultAttribute();
            _powerGraphConfiguration = new AnalogPowerGraphConfiguration(defaultRange, ReferenceLevelResultAttribute, unit);
        }

        /// <summary>
        /// Gets the power graph configuration of the trace.
        /// </summary>
        public override IGraphConfiguration GraphConfiguration => _powerGraphConfiguration;

        /// <summary>
        /// Gets the reference level that goes with the fetched data.
        /// </summary>
        protected IDoubleAttribute ReferenceLevelResultAttribute { get; }

        /// <summary>
        /// Reads the reference level before the data, so a Y axis locked to it follows the
        /// setting used for this measurement.
        /// </summary>
        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            _referenceLevelAttribute.Query(driverOperations, null);
            ReferenceLevelResultAttribute.CurrentValue = ((DoubleAttribute)_referenceLevelAttribute).CurrentValue;
            base.UpdateResults(driverOperations, collectionManager);
        }

        /// <summary>
        /// Adds the reference level and the power graph attributes to the data attributes.
        /// </summary>
        public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var attributes = new List<IAttribute>(base.CollectSynchronizedAttributes())
            {
                ReferenceLevelResultAttribute,
            };

            attributes.AddRange(_powerGraphConfiguration.CollectSynchronizedAttributes());
            return attributes;
        }

        /// <summary>
        /// Resets the reference level together with the trace data.
        /// </summary>
        public override void Clear()
        {
            ReferenceLevelResultAttribute.ResetValueToDefault();
            base.Clear();
        }
    }
}
