using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Phase noise trace that holds a collection of sideband waveforms.
    /// </summary>
    internal interface IPhaseNoiseTrace : ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// The sideband phase noise trace data.
        /// </summary>
        public ICollection<PointWaveform> PointWaveforms { get; }
    }
}
