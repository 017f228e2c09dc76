/*
 * Turns complex-sample array attributes into float analog waveforms for a time-domain graph, using
 * an injected strategy to split each complex waveform. The trace picks the attribute, guards
 * against empty values and hands the first complex waveform to the strategy. The strategy decides
 * how many waveforms come out and what label exported data carries. The data reaches the screen
 * through the view model this trace creates, which asks for either default or index-selected data.
 * It is also collected as repeated data items for export.
 */
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Controls;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class IQVsTimeTrace : BaseAnalogWaveformTrace
    {
        /// <summary>
        /// Passed on to every view model this trace creates, so the trace's waveforms and the view
        /// model's plots come from the same strategy.
        /// </summary>
        private readonly IIQVsTimeTraceStrategy _traceStrategy;

        /// <summary>
        /// The x axis of the graph configuration uses seconds, matching the waveform timing that
        /// the strategies attach to each sample array.
        /// </summary>
        public IQVsTimeTrace(IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, string label, string nameForConfigurationExchange, IRepeatedAttributesCollection collection, IIQVsTimeTraceStrategy traceStrategy)
            : base(attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), -1, label, nameForConfigurationExchange, collection,
                  new DefaultGraphConfiguration(0, 100, Units.None, true, true,
                      new AnalogDoubleXAxisGraphConfiguration(Units.Seconds, 4)))
        {
            _traceStrategy = traceStrategy;
        }

        /// <summary>
        /// Wraps the raw data attributes in a default repeated collection, then runs the main
        /// constructor.
        /// </summary>
        public IQVsTimeTrace(IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, string label, string nameForConfigurationExchange, IEnumerable<IDriverAttribute> dataAttributes, IIQVsTimeTraceStrategy traceStrategy)
            : this(attributesDeterminingTraceAvailability, label, nameForConfigurationExchange, CreateDefaultTraceCollection(dataAttributes), traceStrategy)
        {
        }

        public override IEnumerable<string> PlotLegendLabels
        {
            get
            {
                // Labels come only from the first-or-default leaf attributes, and the cast throws
                // InvalidCastException if such a leaf is not a
                // ComplexSingleEnumerableArrayAttribute.
                return CollectPlotLegendLabelsFromTraceArrayAttributes(DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes(), attribute => ((ComplexSingleEnumerableArrayAttribute)attribute).PlotLegendLabels);
            }
        }

        /// <summary>
        /// Public and static so the strategies can build each output channel through it. It stamps
        /// the given timing, channel name and unit onto the wrapped array without changing the
        /// samples.
        /// </summary>
        public static AnalogWaveform<float> CreateAnalogWaveformFromDataArray(float[] dataArray, PrecisionWaveformTiming precisionTiming, string channelName, string unitDescription)
        {
            var waveform = AnalogWaveform<float>.FromArray1D(dataArray);
            waveform.PrecisionTiming = precisionTiming;
            waveform.ChannelName = channelName;
            waveform.UnitDescription = unitDescription;
            return waveform;
        }

        public IEnumerable<AnalogWaveform<float>> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            // Only the first attribute matching the selected indices is used. First() throws
            // InvalidOperationException if none match, and the cast fails for other attribute
            // types.
            var traceAttribute = (ComplexSingleEnumerableArrayAttribute)DataAttributesCollection.CollectAttributes(selectedIndexValues).First();
            return GetAnalogTraceDataFromComplexSingleAttribute(traceAttribute);
        }

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new IQVsTimeTraceViewModel(this, Label, instrumentViewModel, _traceStrategy);
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            // Passes CreateAnalogWaveform and CreateAnalogWaveformDataItem as callbacks to the
            // base helper, which builds the items under parent.
            return CollectRepeatedTraceDataItem<AnalogWaveform<float>, IDataItem>(CreateAnalogWaveform, CreateAnalogWaveformDataItem, parent);
        }

        public IEnumerable<AnalogWaveform<float>> GetDefaultTraceData()
        {
            // Same path as the selected-index lookup, but starting from the first leaf attribute,
            // so the view has data before any index is chosen.
            var traceAttribute = (ComplexSingleEnumerableArrayAttribute)DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().First();
            return GetAnalogTraceDataFromComplexSingleAttribute(traceAttribute);
        }

        protected override AnalogWaveformDataItem<float> CreateAnalogWaveformDataItem(IEnumerable<AnalogWaveform<float>> waveforms, IDataItem parent)
        {
            // The item's label comes from the strategy, so I/Q and I-only traces export under
            // different names.
            return new AnalogWaveformDataItem<float>(_traceStrategy.CaptureResultsLabel, waveforms, parent);
        }

        private IEnumerable<AnalogWaveform<float>> CreateAnalogWaveform(IDriverAttribute driverAttribute)
        {
            // Attributes of another type, or ones that are not viewable, contribute no waveforms
            // instead of failing.
            if (driverAttribute is ComplexSingleEnumerableArrayAttribute traceAttribute && driverAttribute.Viewable)
            {
                return GetAnalogTraceDataFromComplexSingleAttribute(traceAttribute);
            }

            return Enumerable.Empty<AnalogWaveform<float>>();
        }

        private IEnumerable<AnalogWaveform<float>> GetAnalogTraceDataFromComplexSingleAttribute(ComplexSingleEnumerableArrayAttribute traceAttribute)
        {
            var complexWaveforms = traceAttribute.CurrentValue;
            // A null or empty value yields no waveforms, so the graph stays empty rather than
            // throwing.
            if (complexWaveforms == null || !complexWaveforms.Any())
            {
                return Enumerable.Empty<AnalogWaveform<float>>();
            }

            // Only the first complex waveform is converted; any later ones in the value are
            // ignored.
            var complexWaveform = complexWaveforms.First();
            return _traceStrategy.CreateAnalogWaveforms(complexWaveform);
        }
    }
}
