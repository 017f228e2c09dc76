/*
 * Exposes one float waveform driver attribute as an amplitude or phase trace. The y-axis label
 * passed in decides, before the base is built, whether the graph is a phase graph from -180 to 180
 * degrees or a power graph from -100 to 0 dB, both with a seconds x-axis. After each base result
 * update, the waveform attribute's units text is copied into a separate result-only string
 * attribute. That attribute is also synchronized with the base attributes and reset on clear.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Choice Based Amplitude or phase-specific Analog Waveform Trace
    /// </summary>
    internal sealed class AMPMAnalogWaveformTrace : BaseAnalogWaveformTrace, IAMPMAnalogWaveformTrace
    {
        /// <summary>
        /// Fixed y-axis bounds used by CreateGraphConfiguration: dB limits for the power case and
        /// degree limits for the phase case.
        /// </summary>
        private const double PowerMax = 0.0;
        private const double PowerMin = -100.0;
        private const double PhaseMax = 180.0;
        private const double PhaseMin = -180.0;
        /// <summary>
        /// First leaf data attribute, looked up once in the constructor; UpdateResults reads its
        /// units from here.
        /// </summary>
        private readonly FloatWaveformAttribute _floatWaveformAttribute;
        private readonly string _yAxisLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="AMPMAnalogWaveformTrace"/> class.
        /// </summary>
        public AMPMAnalogWaveformTrace(IDriverAttribute analogWaveformAttribute, IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, string yAxisLabel, string traceLabel, string nameForConfigurationExchange)
            : base(attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), -1L, traceLabel, nameForConfigurationExchange, new List<IDriverAttribute>() { analogWaveformAttribute }, CreateGraphConfiguration(yAxisLabel))
        {
            _yAxisLabel = yAxisLabel;
            // Starts as an empty string and is set only by UpdateResults.
            UnitsAttribute = ResultOnlyAttributeFactory.CreateStringResultAttribute(string.Empty);

            _floatWaveformAttribute = GetFloatWaveformAttribute();
        }

        public IStringAttribute UnitsAttribute { get; private set; }

        public AnalogWaveform<float> AnalogWaveform
        {
            // Needs at least one data attribute for the current index, since ElementAt(0) throws
            // on an empty sequence.
            get => ((WaveformAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(0)).CurrentValue;
        }

        public string YAxisLabel => _yAxisLabel;

        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // Base results are refreshed first so the units read on the next line belong to the
            // waveform just fetched.
            base.UpdateResults(driverOperations, collectionManager);
            UnitsAttribute.CurrentValue = _floatWaveformAttribute.Units.FormattedUnits;
        }

        public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // Appends the units attribute to the base set so the units text is synchronized along
            // with the waveform data.
            return new List<IAttribute>(base.CollectSynchronizedAttributes()) { UnitsAttribute };
        }

        public override void Clear()
        {
            UnitsAttribute.ResetValueToDefault();
            base.Clear();
        }

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new AMPMAnalogWaveformTraceViewModel(this, this.Label, instrumentViewModel);
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var dataItems = new List<IDataItem>();
            var traceAttributes = DataAttributesCollection.CollectAttributesForCurrentIndex(false);
            // Three checks each return an empty list: no attribute, a non-viewable attribute, or a
            // waveform with zero samples; only when all pass is exactly one item produced.
            if (!traceAttributes.Any())
            {
                return dataItems;
            }

            var traceAttribute = traceAttributes.ElementAt(0);
            if (!traceAttribute.Viewable)
            {
                return dataItems;
            }

            var traceData = ((FloatWaveformAttribute)traceAttribute).CurrentValue;
            if (traceData.SampleCount == 0)
            {
                return dataItems;
            }

            dataItems.Add(new AnalogWaveformDataItem<float>(this.Label, traceData, parent));
            return dataItems;
        }

        private static DefaultGraphConfiguration CreateGraphConfiguration(string yAxisLabel)
        {
            // Static because it runs as a base constructor argument, before any field is set; for
            // example a label equal to AngleDegrees gives a -180 to 180 degree axis, and any other
            // label gives -100 to 0 dB.
            if (yAxisLabel == NationalInstruments.InstrumentFramework.Resources.Strings.AngleDegrees)
            {
                return new DefaultGraphConfiguration(PhaseMin, PhaseMax, Units.Degrees, true, false, new AnalogDoubleXAxisGraphConfiguration(Units.Seconds, 4));
            }
            else
            {
                return new DefaultGraphConfiguration(PowerMin, PowerMax, Units.Decibels, true, false, new AnalogDoubleXAxisGraphConfiguration(Units.Seconds, 4));
            }
        }

        private FloatWaveformAttribute GetFloatWaveformAttribute()
        {
            return (FloatWaveformAttribute)DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().FirstOrDefault();
        }
    }
}
