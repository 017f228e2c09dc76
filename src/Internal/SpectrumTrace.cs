/*
 * A spectrum trace backed by one spectrum driver attribute and a center frequency. It tracks power
 * units the same way as SpectrumPowerTrace: each UpdateResults queries the units and stores them
 * in a result-only string attribute. It notifies the graph configuration on a change before the
 * base update runs. Export data comes from the first data attribute through
 * CreateSpectrumWaveformDataItem, and the view model is a SpectrumTraceViewModel.
 */
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary> Represents the Spectrum Trace </summary>
    internal sealed class SpectrumTrace : BaseSpectrumPowerTrace, ISpectrumTrace, IBaseSpectrumTrace
    {
        private readonly IEnumAttribute<long> _powerUnitsAttribute;
        private readonly IStringAttribute _powerUnitsResultAttribute;

        public SpectrumTrace(
            IDriverAttribute spectrumAttribute,
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            IDriverAttribute powerUnitsAttribute,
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
                  dataAttributesCollection: new List<IDriverAttribute>() { spectrumAttribute })
        {
            // The cast requires the units attribute to be an IEnumAttribute<long>; any other type
            // throws InvalidCastException here.
            _powerUnitsAttribute = (IEnumAttribute<long>)powerUnitsAttribute;
            // The result starts empty, so the first non-empty units read counts as a change.
            _powerUnitsResultAttribute = ResultOnlyAttributeFactory.CreateStringResultAttribute(string.Empty);
        }

        /// <summary> Gets the Spectrum that device returned </summary>
        public Spectrum<float> Spectrum => ((SpectrumAttribute<float>)this.DataAttributesCollection.CollectAttributesForCurrentIndex().ElementAt(0)).CurrentValue;

        /// <summary> Gets the power units </summary>
        public string PowerUnits => _powerUnitsResultAttribute.CurrentValue;

        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // Units are brought up to date before base.UpdateResults refreshes the spectrum.
            _powerUnitsAttribute.Query(driverOperations);
            var newValue = _powerUnitsAttribute.CurrentValueAsString;
            // UpdatePowerUnits runs only when the units string actually differs from the stored
            // one.
            if (_powerUnitsResultAttribute.CurrentValue != newValue)
            {
                _powerUnitsResultAttribute.CurrentValue = newValue;
                ((IPowerGraphConfiguration)this.GraphConfiguration).UpdatePowerUnits(_powerUnitsResultAttribute.CurrentValue);
            }

            base.UpdateResults(driverOperations, collectionManager);
        }

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new SpectrumTraceViewModel(this, Label, instrumentViewModel);
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            // Index 0 selects the single spectrum attribute passed to the constructor.
            return this.CreateSpectrumWaveformDataItem(0, parent, Strings.Spectrum);
        }

        public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // The units result is listed first, ahead of the base attributes.
            var attributes = new List<IAttribute>() { _powerUnitsResultAttribute };
            attributes.AddRange(base.CollectSynchronizedAttributes());
            return attributes;
        }

        public override void Clear()
        {
            // Resetting units to empty makes the next update with non-empty units notify the graph
            // configuration again.
            _powerUnitsResultAttribute.ResetValueToDefault();
            base.Clear();
        }
    }
}
