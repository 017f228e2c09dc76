/*
 * Splits complex-valued capture data held in driver attributes into two real-valued waveforms,
 * in-phase (I) and quadrature (Q), for graphing and data export. The default-data, selected-index
 * and data-item paths each pick a ComplexSingleEnumerableArrayAttribute and pass it to
 * GetAnalogTraceDataFromComplexSingleAttribute. That method reads only the first complex waveform,
 * separates its samples into real and imaginary parts, and gives both results the same precision
 * timing. IQTTraceViewModel is created from this trace and pulls its data through these methods.
 */
using NationalInstruments.InstrumentFramework.Controls;
using System.Collections.Generic;
using System.Linq;
using Strings = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;
using CommonStrings = NationalInstruments.InstrumentFramework.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents the short I and Q capture for a single shot
    /// </summary>
    internal class IQTTrace : BaseAnalogWaveformTrace

    {
        /// <summary>
        /// Instantiates the <see cref="IQTTrace"/>
        /// </summary>
        /// <param name="attributesDeterminingTraceAvailability">Attributes which determine the trace availability</param>
        public IQTTrace(IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, string label, string nameForConfigurationExchange, IRepeatedAttributesCollection collection)
            : base(attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), -1, label, nameForConfigurationExchange, collection,
                new DefaultGraphConfiguration(0, 100, Units.LinearPower, true, true, 
                new AnalogDoubleXAxisGraphConfiguration(Units.Microsecond, 4)))
        {
        }

        /// <summary>
        /// Labels come from the first-or-default leaf attribute; the cast throws if that attribute
        /// is not a ComplexSingleEnumerableArrayAttribute.
        /// </summary>
        public override IEnumerable<string> PlotLegendLabels
        {
            get
            {
                return CollectPlotLegendLabelsFromTraceArrayAttributes(
                DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes(),
                    attribute => ((ComplexSingleEnumerableArrayAttribute)attribute).PlotLegendLabels);
            }
        }

        /// <summary>
        /// Only the first attribute matching the indices is used, and First throws if nothing
        /// matches.
        /// </summary>
        public IEnumerable<AnalogWaveform<float>> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            return GetAnalogTraceDataFromComplexSingleAttribute((ComplexSingleEnumerableArrayAttribute)DataAttributesCollection.CollectAttributes(selectedIndexValues).First());
        }

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new IQTTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// CreateAnalogWaveform turns each repeated attribute into waveforms, and
        /// CreateAnalogWaveformDataItem wraps them under the capture-results label.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
                return CollectRepeatedTraceDataItem(CreateAnalogWaveform,CreateAnalogWaveformDataItem, parent);
        }

        /// <summary>
        /// Gets the default trace data.
        /// </summary>
        public IEnumerable<AnalogWaveform<float>> GetDefaultTraceData()
        {
            // Same conversion as GetTraceDataForSelectedIndices, but on the first-or-default leaf
            // attribute instead of a selection.
            return GetAnalogTraceDataFromComplexSingleAttribute((ComplexSingleEnumerableArrayAttribute)DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().First());
        }

        protected override AnalogWaveformDataItem<float> CreateAnalogWaveformDataItem(IEnumerable<NationalInstruments.AnalogWaveform<float>> waveforms, IDataItem parent)
        {
            return new AnalogWaveformDataItem<float>(Strings.IQvsTimeCaptureResultsLabel, waveforms, parent);
        }

        /// <summary>
        /// Attributes of another type, or ones that are not Viewable, yield an empty sequence
        /// instead of throwing, so they add no waveforms to the data item.
        /// </summary>
        private static IEnumerable<AnalogWaveform<float>> CreateAnalogWaveform(IDriverAttribute driverAttribute)
        {
            var trace = driverAttribute as ComplexSingleEnumerableArrayAttribute;
            if (null != trace && driverAttribute.Viewable)
            {
                return GetAnalogTraceDataFromComplexSingleAttribute(trace);
            }
            return Enumerable.Empty<AnalogWaveform<float>>();
        }

        private static IEnumerable<AnalogWaveform<float>> GetAnalogTraceDataFromComplexSingleAttribute(ComplexSingleEnumerableArrayAttribute traceAttribute)
        {
            var complexWaveforms = traceAttribute.CurrentValue;
            // A null or empty value gives no waveforms, so callers receive an empty sequence
            // rather than a pair.
            if (complexWaveforms == null || !complexWaveforms.Any())
                return Enumerable.Empty<AnalogWaveform<float>>();
            // Any complex waveforms after the first are ignored.
            var complexWaveform = complexWaveforms.First();
            var precisionTiming = (NationalInstruments.PrecisionWaveformTiming)complexWaveform.ExtendedProperties["PrecisionWaveformTiming"];
            var traceYDataForQ = new float[complexWaveform.SampleCount];
            var traceYDataForI = new float[complexWaveform.SampleCount];
            // For example, a sample 0.2+0.5j puts 0.2 in traceYDataForI and 0.5 in traceYDataForQ.
            for (int i = 0; i < complexWaveform.SampleCount; i++)
            {
                traceYDataForQ[i] = complexWaveform.Samples[i].Imaginary;
                traceYDataForI[i] = complexWaveform.Samples[i].Real;
            }
            return new List<AnalogWaveform<float>>() { CreateAnalogWaveformFromDataArray(traceYDataForI, precisionTiming, Strings.IvsTimeTraceLabel, CommonStrings.V), CreateAnalogWaveformFromDataArray(traceYDataForQ, precisionTiming, Strings.QvsTimeTraceLabel, CommonStrings.V) };
        }

        /// <summary>
        /// The channel name and unit are set on the waveform itself, so they travel with it into
        /// plots and exported data items.
        /// </summary>
        private static AnalogWaveform<float> CreateAnalogWaveformFromDataArray(float[] dataArray, PrecisionWaveformTiming precisionTiming, string channelName, string unitDescription)
        {
            var waveform = AnalogWaveform<float>.FromArray1D(dataArray);
            waveform.PrecisionTiming = precisionTiming;
            waveform.ChannelName = channelName;
            waveform.UnitDescription = unitDescription;
            return waveform;
        }
    }
}
