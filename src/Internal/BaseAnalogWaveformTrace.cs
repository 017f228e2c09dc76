/*
 * Base class for traces that draw analog waveforms of float samples. Both constructors end in the
 * same setup: the data attributes go to BaseTrace inside an EmptyPlotManager, and the graph
 * configuration is stored as given. CreateAnalogWaveforms reduces one attribute to the waveforms
 * worth drawing or exporting. Derived traces such as AnalogPowerTrace call it with SelectMany over
 * the attributes of the current index. CreateAnalogWaveformDataItem wraps waveforms for export
 * under the trace label.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Base of the traces that show analog waveforms; the data attributes hold single waveforms
    /// or arrays of waveforms of float samples.
    /// </summary>
    internal abstract class BaseAnalogWaveformTrace : BaseTrace, IBaseAnalogWaveformTrace
    {
        /// <summary>
        /// May be null: BaseAnalogPowerWaveformTrace passes null here and overrides
        /// GraphConfiguration with its own power configuration.
        /// </summary>
        private readonly IGraphConfiguration _graphConfiguration;

        /// <summary>
        /// Wraps a plain attribute list with CreateDefaultTraceCollection, then defers to the
        /// collection overload.
        /// </summary>
        protected BaseAnalogWaveformTrace(
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange,
            IEnumerable<IDriverAttribute> dataAttributes,
            IGraphConfiguration graphConfiguration)
            : this(
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  CreateDefaultTraceCollection(dataAttributes),
                  graphConfiguration)
        {
        }

        protected BaseAnalogWaveformTrace(
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange,
            IRepeatedAttributesCollection dataAttributesCollection,
            IGraphConfiguration graphConfiguration)
            : base(
                  attributesDeterminingTraceAvailability,
                  supportsMarker,
                  markerCollection,
                  associatedMarkerTrace,
                  label,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(dataAttributesCollection))
        {
            _graphConfiguration = graphConfiguration;
        }

        /// <summary>
        /// Gets the graph configuration given at construction.
        /// </summary>
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// Gets the waveforms of a viewable waveform or waveform array attribute that hold samples;
        /// any other attribute gives none.
        /// </summary>
        protected static IEnumerable<AnalogWaveform<float>> CreateAnalogWaveforms(IAttribute attribute)
        {
            // A hidden attribute contributes nothing, so it is neither drawn nor exported.
            if (attribute == null || !attribute.Viewable)
            {
                return Enumerable.Empty<AnalogWaveform<float>>();
            }

            if (attribute is WaveformAttribute<float> waveformAttribute)
            {
                var waveform = waveformAttribute.CurrentValue;
                // A null or zero-sample waveform yields an empty sequence rather than an empty
                // waveform, so callers can test Any to skip exporting.
                return waveform != null && waveform.SampleCount > 0 ? new[] { waveform } : Enumerable.Empty<AnalogWaveform<float>>();
            }

            if (attribute is WaveformArrayAttribute<float> waveformArrayAttribute && waveformArrayAttribute.CurrentValue != null)
            {
                // Entries are filtered one by one; for example, an array of [100 samples, null, 0
                // samples] yields only the first waveform. ToList fixes the result at call time.
                return waveformArrayAttribute.CurrentValue.Where(waveform => waveform != null && waveform.SampleCount > 0).ToList();
            }

            // Any other attribute type, such as a spectrum attribute, yields no waveforms.
            return Enumerable.Empty<AnalogWaveform<float>>();
        }

        /// <summary>
        /// Creates the data item that exports the given waveforms under the trace label.
        /// </summary>
        protected virtual AnalogWaveformDataItem<float> CreateAnalogWaveformDataItem(IEnumerable<AnalogWaveform<float>> waveforms, IDataItem parent)
        {
            // Virtual so a derived trace can export under another name or item type;
            // AnalogPowerTrace builds its own item under the driver's trace name instead.
            return new AnalogWaveformDataItem<float>(Label, waveforms, parent);
        }
    }
}
