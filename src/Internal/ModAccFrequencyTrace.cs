/*
 * A trace that plots one float analog waveform against time, with markers turned off through an
 * empty default marker collection and associated marker trace -1. The base receives the single
 * waveform attribute as its data list, together with a graph configuration. AnalogWaveform reads
 * back the first attribute collected for the current index, and view-model creation and data
 * export go through base-class helpers.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal;

internal sealed class ModAccFrequencyTrace : BaseAnalogWaveformTrace, IModAccFrequencyTrace
{
    public ModAccFrequencyTrace(
        IDriverAttribute waveformAttribute,
        IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
        string label,
        string nameForConfigurationExchange)
        : base(attributesDeterminingTraceAvailability,
            supportsMarker: false,
            new DefaultMarkerCollection(),
            associatedMarkerTrace: -1,
            label,
            nameForConfigurationExchange,
            new List<IDriverAttribute>
            {
                waveformAttribute
            },
            new DefaultGraphConfiguration(0, 1e6, Units.FM_FM, true,
                true, new AnalogDoubleXAxisGraphConfiguration(Units.Seconds, 4)))
    {
    }

    /// <summary>
    /// The cast holds because the waveform attribute is the only data attribute passed to the base.
    /// ElementAt(0) throws if the collection comes back empty.
    /// </summary>
    public NationalInstruments.AnalogWaveform<float> AnalogWaveform =>
        ((WaveformAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(0)).CurrentValue;

    public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
    {
        return new ModAccFrequencyTraceViewModel(this, Label, instrumentViewModel);
    }

    public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
    {
        // CreateAnalogWaveforms gathers the waveforms, and CreateAnalogWaveformDataItem wraps each
        // one under the given parent item.
        return CollectRepeatedTraceDataItem<AnalogWaveform<float>, IDataItem>(CreateAnalogWaveforms, CreateAnalogWaveformDataItem, parent);
    }
}
