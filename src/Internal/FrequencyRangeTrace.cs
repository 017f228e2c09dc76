/*
 * Defines a trace that reuses ChPTrace's construction with a few fixed choices and shows
 * frequencies on an absolute axis by default.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal;

internal sealed class FrequencyRangeTrace : ChPTrace
{
    /// <summary>
    /// Passes the caller's attributes, label and exchange name straight through, while fixing the
    /// base's flag to false, a new DefaultMarkerCollection per instance and -1.
    /// </summary>
    public FrequencyRangeTrace(IDriverAttribute spectrumAttribute, IDriverAttribute centerFrequencyAttribute, IDriverAttribute referenceLevelAttribute, IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, string label, string nameForConfigurationExchange)
        : base(spectrumAttribute, centerFrequencyAttribute, referenceLevelAttribute, attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), -1, label, nameForConfigurationExchange)
    {
    }

    public override FrequencyAxisTypeEnum DefaultFrequencyAxisType => FrequencyAxisTypeEnum.Absolute;
}
