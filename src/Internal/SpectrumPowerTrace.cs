/*
 * A spectrum power trace backed by one analog waveform driver attribute, plus power units tracked
 * in a result-only string attribute. On each UpdateResults it queries the driver's units and
 * copies them into the result attribute. It notifies the graph configuration only when they
 * change, then lets the base class do the rest. The units result is synchronized alongside the
 * base attributes and reset in Clear. The waveform is exposed as a property and, for export, as at
 * most one data item.
 */
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary> Represents the Spectrum Trace </summary>
    internal sealed class SpectrumPowerTrace : BaseAnalogPowerWaveformTrace, ISpectrumPowerTrace
    {
        private readonly IEnumAttribute<long> _powerUnitsAttribute;
        private readonly IStringAttribute _powerUnitsResultAttribute;

        public SpectrumPowerTrace(
            IDriverAttribute analogWaveformAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            IDriverAttribute powerUnitsAttribute,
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
                  dataAttributesCollection: new List<IDriverAttribute>() { analogWaveformAttribute })
        {
            // The cast requires the passed units attribute to be an IEnumAttribute<long>; any
            // other type throws InvalidCastException here.
            _powerUnitsAttribute = (IEnumAttribute<long>)powerUnitsAttribute;
            // The result starts empty, so the first update that reads non-empty units counts as a
            // change.
            _powerUnitsResultAttribute = ResultOnlyAttributeFactory.CreateStringResultAttribute(string.Empty);
        }

        /// <summary> Gets the Analog Waveform that device returned </summary>
        public AnalogWaveform<float> AnalogWaveform => ((WaveformAttribute<float>)this.DataAttributesCollection.CollectAttributesForCurrentIndex().ElementAt(0)).CurrentValue;

        /// <summary> Gets the power units </summary>
        public string PowerUnits => _powerUnitsResultAttribute.CurrentValue;

        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // Units are handled before base.UpdateResults, so the graph configuration gets the new
            // units before the base class refreshes the data.
            _powerUnitsAttribute.Query(driverOperations);
            var newValue = _powerUnitsAttribute.CurrentValueAsString;
            // Comparing first keeps UpdatePowerUnits from running when the units stay the same
            // between updates.
            if (_powerUnitsResultAttribute.CurrentValue != newValue)
            {
                _powerUnitsResultAttribute.CurrentValue = newValue;
                ((IPowerGraphConfiguration)this.GraphConfiguration).UpdatePowerUnits(_powerUnitsResultAttribute.CurrentValue);
            }

            base.UpdateResults(driverOperations, collectionManager);
        }

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new SpectrumPowerTraceViewModel(this, this.Label, instrumentViewModel);
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            // Returns an empty list, not null, when there is no attribute for the current index,
            // the waveform is not viewable, or it has no samples.
            var items = new List<IDataItem>();

            var list = this.DataAttributesCollection.CollectAttributesForCurrentIndex();
            if (!list.Any())
            {
                return items;
            }

            // The cast requires the first data attribute to be a FloatWaveformAttribute.
            var waveformAttribute = (FloatWaveformAttribute)list.ElementAt(0);
            if (!waveformAttribute.Viewable)
            {
                return items;
            }

            var waveform = waveformAttribute.CurrentValue;
            if (waveform.SampleCount == 0)
            {
                return items;
            }

            items.Add(new AnalogWaveformDataItem<float>(Strings.SpectrumPower, waveform, parent));

            return items;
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
            // Units reset to empty, so after Clear the next update that reads non-empty units
            // notifies the graph configuration again.
            _powerUnitsResultAttribute.ResetValueToDefault();
            base.Clear();
        }
    }
}
