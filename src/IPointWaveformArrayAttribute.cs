/*
 * An attribute whose value is replaced from a sequence of point waveforms.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IPointWaveformArrayAttribute : IAttribute
    {
        void UpdateData(IEnumerable<PointWaveform> newValue);
    }
}
