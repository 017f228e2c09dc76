using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Trace for a single power waveform whose Y axis is described by the given axis information;
    /// the trace name given by the driver names the exported data.
    /// </summary>
    internal sealed class AnalogPowerTrace : BaseAnalogPowerWaveformTrace, IAnalogPowerTrace
    {
        private readonly string _traceName;

        /// <summary>
        /// The default Y range of the power graph is the span of the axis information's default
        /// minimum and maximum, in the axis information's unit.
        /// </summary>
        public AnalogPowerTrace(
            IDriverAttribute analogWaveformAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string traceName,
            IYAxisInformation yAxisInformation,
            string nameForConfigurationExchange)
            : base(
                referenceLevelAttribute,
                attributesDeterminingTraceAvailability,
                supportsMarker,
                markerCollection,
                associatedMarkerTrace,
                label,
                nameForConfigurationExchange,
                new List<IDriverAttribute> { analogWaveformAttribute },
                yAxisInformation.DefaultMaximumValue - yAxisInformation.DefaultMinimumValue,
                yAxisInformation.Unit)
        {
            _traceName = traceName;
            YAxisInformation = yAxisInformation;
        }

        /// <summary>
        /// Gets the waveform of the only data attribute; null before any data was fetched.
        /// </summary>
        public AnalogWaveform<float> AnalogWaveform
            => ((WaveformAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(0)).CurrentValue;

        /// <summary>
        /// Gets the Y axis label, value presenter and default range.
        /// </summary>
        public IYAxisInformation YAxisInformation { get; }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new AnalogPowerTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Exports the waveform under the trace name; a hidden or empty waveform exports nothing.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var waveforms = DataAttributesCollection.CollectAttributesForCurrentIndex(false).SelectMany(CreateAnalogWaveforms).ToList();
            if (!waveforms.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            return new AnalogWaveformDataItem<float>(_traceName, waveforms, parent).ToEnumerable();
        }
    }
}
