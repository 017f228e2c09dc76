using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// The purpose of this trace is to grab all of the waveforms for each trigger and plot each one
    /// to the user interface. 
    /// </summary>
    internal sealed class PAVTAllSegmentsTrace : BaseAnalogWaveformTrace, IPAVTAllSegmentsTrace
    {
        /// <summary>
        /// Passes -1 and false to the base along with a single data attribute; the default y range
        /// is 0 to 100 with autoscale on and no units.
        /// </summary>
        public PAVTAllSegmentsTrace(IDriverAttribute analogWaveformArrayAttribute, IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string yAxisLabel, string label, string nameForConfigurationExchange) : base(
            attributesDeterminingTraceAvailability,
            false ,
            new DefaultMarkerCollection(),
            -1,
            label,
            nameForConfigurationExchange,
            new List<IDriverAttribute>{ analogWaveformArrayAttribute }, new DefaultGraphConfiguration(0.0, 100.0, Units.None, true, true))
        {
            YAxisLabel = yAxisLabel;
        }

        /// <summary>
        /// Casts the first attribute for the current index; this throws if the collection is empty
        /// or the attribute is not a WaveformArrayAttribute&lt;float&gt;.
        /// </summary>
        public AnalogWaveform<float>[] AnalogWaveforms => ((WaveformArrayAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex().ElementAt(0)).CurrentValue;
        public override bool SupportsDataCapture => false;
        public string YAxisLabel { get; }

        /// <summary>
        /// Collects the trace data to be stored.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var attributesForCurrentIndex = DataAttributesCollection.CollectAttributesForCurrentIndex();
            // Guards the ElementAt(0) below, which would throw on an empty attribute collection.
            if (!attributesForCurrentIndex.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            // Nothing is exported when the attribute is not viewable or holds no waveforms, so
            // storage never gets an empty item.
            if (!((FloatWaveformArrayAttribute)attributesForCurrentIndex.ElementAt(0)).Viewable || !AnalogWaveforms.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            // All segments go into one data item as a single array, not one item per segment.
            return new AnalogWaveformDataItem<float>(Label, AnalogWaveforms, true, parent).ToEnumerable();
        }

        /// <summary>
        /// Creates an instance of view model for trace.
        /// </summary>
        /// <returns>Returns a view model object suited for this trace.</returns>
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new PAVTAllSegmentsTraceViewModel(this, Label, instrumentViewModel);
        }
    }
}
