using NationalInstruments.InstrumentFramework.Controls;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Polar chart trace made of complex-valued waveforms.
    /// </summary>
    internal interface IPolarChartTrace : ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Combined trace data for polar chart trace
        /// </summary>
        public IEnumerable<GenericWaveform<ComplexSingle>> TraceData { get; }
    }
}
