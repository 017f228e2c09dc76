/*
 * A CCDF trace with two float waveform attributes: measured probabilities and Gaussian reference
 * probabilities. The order in which they are passed to the base constructor fixes their positions,
 * index 0 for measured and index 1 for Gaussian. The waveform properties and CollectTraceDataItems
 * read them back by those positions. Peak search is disabled, and the view model created for this
 * trace is a CCDFTraceViewModel.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    ///     Instantiable class for CCDF traces, derived from BaseAnalogWaveformTrace.
    /// </summary>
    internal sealed class CCDFTrace : BaseAnalogWaveformTrace, ICCDFTrace
    {
        #region Constructors

        /// <summary>
        /// The graph configuration uses Units.Ratio for the Y values and Units.DecibelMilliwatts
        /// for the X axis. Swapping the two attributes in the list would swap what the properties
        /// and data items report.
        /// </summary>
        public CCDFTrace(
            IDriverAttribute probabilitiesAttribute,
            IDriverAttribute gaussianProbabilitiesAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange)
            : base(
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  new List<IDriverAttribute>() { probabilitiesAttribute, gaussianProbabilitiesAttribute },
                  new DefaultGraphConfiguration(0.0001,
                                                100d,
                                                Units.Ratio,
                                                false,
                                                false,
                                                new AnalogDoubleXAxisGraphConfiguration(Units.DecibelMilliwatts, 4)))
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///     Analog waveform of the measured probabilities.
        /// </summary>
        public AnalogWaveform<float> ProbabilitiesAnalogWaveform => ((WaveformAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(0)).CurrentValue;

        /// <summary>
        ///     Analog waveform of the Gaussian probabilities.
        /// </summary>
        public AnalogWaveform<float> GaussianProbabilitiesAnalogWaveform => ((WaveformAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(1)).CurrentValue;

        // See comment in ITrace.
        public override IEnumerable<string> PlotLegendLabels =>
            CollectPlotLegendLabelsFromTraceAttributes(DataAttributesCollection.CollectAttributesForCurrentIndex(false));

        /// <summary>
        /// Always false, so peak search operations are not supported for this trace.
        /// </summary>
        public override bool SupportsPeakSearchOperations
        {
            get
            {
                return false;
            }
        }
        #endregion Properties

        #region Methods

        // See comment in RFSigAnComponentBase.
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new CCDFTraceViewModel(this, Label, instrumentViewModel);
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            // Collected with the same false argument as the waveform properties, so the data items
            // match what those properties return.
            var attributesMeasured = DataAttributesCollection.CollectAttributesForCurrentIndex(false);
            var measuredProbabilitiesAttribute = attributesMeasured.ElementAt(0);
            var gaussianProbabilitiesAttribute = attributesMeasured.ElementAt(1);

            // Measured waveforms come first and Gaussian ones second in the combined array,
            // whatever number each attribute yields.
            var waveforms = CreateAnalogWaveforms(measuredProbabilitiesAttribute)
                .Concat(CreateAnalogWaveforms(gaussianProbabilitiesAttribute))
                .ToArray();

            // When neither attribute yields a waveform, an empty sequence is returned instead of
            // an item with no waveforms.
            if (!waveforms.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            // Every waveform goes into a single data item labelled with the CCDF string and placed
            // under the given parent.
            var dataItem = new AnalogWaveformDataItem<float>(Resources.Strings.CCDF, waveforms, parent);

            return new AnalogWaveformDataItem<float>[] { dataItem };
        }
        #endregion Methods
    }
}
