using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Trace model for in-band emissions, drawn as analog waveforms on a 0 to 100 percent scale
    /// over a hertz x axis.
    /// </summary>
    internal sealed class InBandEmissionsTrace : BaseAnalogWaveformTrace, IInBandEmissionsTrace
    {
        /// <summary>
        /// Held only to be handed out through XAxisLabel; the graph configuration does not use it.
        /// </summary>
        private readonly string _xAxisLabel;

        /// <summary>
        /// Constructor for Trace model which takes parameter of raw data type other than
        /// raw data type created in InBandEmissionsMeasurement.
        /// </summary>
        /// <param name="emissionsTraceRepeatedAttributesCollection">Repeated attribute collection for emissions trace</param>
        /// <param name="attributesDeterminingTraceAvailability">List of attributes determining the availability of the trace.</param>
        /// <param name="xAxisLabel">X-axis label.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="nameForConfigurationExchange">A unique ID for trace across modes and measurements.</param>
        public InBandEmissionsTrace(
            IRepeatedAttributesCollection emissionsTraceRepeatedAttributesCollection,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string xAxisLabel,
            string label,
            string nameForConfigurationExchange)
            :
                base(
                    attributesDeterminingTraceAvailability,
                    false,
                    new DefaultMarkerCollection(),
                    -1,
                    label,
                    nameForConfigurationExchange,
                    emissionsTraceRepeatedAttributesCollection,
                    new DefaultGraphConfiguration(
                        0,
                        100,
                        Units.PercentPerHundred,
                        true,
                        true,
                        new AnalogDoubleXAxisGraphConfiguration(Units.Hertz, 4)))
        {
            // Both constructors share the same graph configuration; only the source of data
            // attributes differs.
            _xAxisLabel = xAxisLabel;
        }

        /// <summary>
        /// Constructor for Trace model which takes parameter of raw data type other than
        /// raw data type created in InBandEmissionsMeasurement.
        /// </summary>
        /// <param name="inBandEmissionsAttribute"> Instantaneous in-band emissions attribute.</param>
        /// <param name="emissionsMaskAttribute"> Emissions mask.</param>
        /// <param name="attributesDeterminingTraceAvailability">List of attributes determining the availability of the trace.</param>
        /// <param name="xAxisLabel">X-axis label.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="nameForConfigurationExchange">A unique ID for trace across modes and measurements.</param>
        public InBandEmissionsTrace(
            IDriverAttribute inBandEmissionsAttribute,
            IDriverAttribute emissionsMaskAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string xAxisLabel,
            string label,
            string nameForConfigurationExchange)
            :
                base(
                    attributesDeterminingTraceAvailability,
                    false,
                    new DefaultMarkerCollection(),
                    -1,
                    label,
                    nameForConfigurationExchange,
                    new List<IDriverAttribute> { inBandEmissionsAttribute, emissionsMaskAttribute },
                    new DefaultGraphConfiguration(
                        0,
                        100,
                        Units.PercentPerHundred,
                        true,
                        true,
                        new AnalogDoubleXAxisGraphConfiguration(Units.Hertz, 4)))
        {
            // The emissions attribute comes first and the mask second, so data at index 0 is the
            // emissions and at index 1 the mask.
            _xAxisLabel = xAxisLabel;
        }

        public string XAxisLabel
        {
            get { return _xAxisLabel; }
        }

        public override IEnumerable<string> PlotLegendLabels
        {
            get
            {
                // Legend labels come from the first leaf attributes, matching the data that
                // GetDefaultTraceData returns.
                return CollectPlotLegendLabelsFromTraceAttributes(DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes());
            }
        }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new InBandEmissionsTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Gets the analog waveforms of the trace for all the selected indices.
        /// </summary>
        /// <param name="selectedIndexValues">The selected index values.</param>
        /// <returns>The analog waveforms for the selected indices.</returns>
        public AnalogWaveform<float>[] GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            // Any attribute that is not a FloatWaveformAttribute makes the cast yield null, and
            // reading CurrentValue on it then throws.
            var analogWaveforms = DataAttributesCollection.CollectAttributes(selectedIndexValues).Select(attribute =>
                (attribute as FloatWaveformAttribute).CurrentValue);
            // Select never returns null, so this branch is always taken; an empty selection gives
            // an empty array.
            if (analogWaveforms != null)
            {
                return analogWaveforms.ToArray();
            }
            return new AnalogWaveform<float>[0];
        }

        /// <inheritdoc />
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            // Builds one data item per repeated attribute through the base's shared helper.
            return CollectRepeatedTraceDataItem(
                CreateAnalogWaveforms,
                CreateAnalogWaveformDataItem,
                parent);
        }

        /// <summary>
        /// Gets the analog waveforms of the trace for default indices.
        /// </summary>
        /// <returns> Default analog waveforms. </returns>
        public AnalogWaveform<float>[] GetDefaultTraceData()
        {
            // Uses the first leaf attributes as the default selection, the same set that feeds the
            // legend.
            var analogWaveforms = DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().Select(attribute =>
                (attribute as FloatWaveformAttribute).CurrentValue);
            if (analogWaveforms != null)
            {
                return analogWaveforms.ToArray();
            }
            return new AnalogWaveform<float>[0];
        }
    }
}
