using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Controls;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Smith chart trace made of complex waveforms, with a display mode.
    /// </summary>
    internal interface ISmithChartTrace : ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Combined trace data for smith chart trace
        /// </summary>
        public IEnumerable<GenericWaveform<ComplexSingle>> TraceData { get; }

        /// <summary>
        /// Display mode for smith chart trace
        /// </summary>
        public SmithDisplayModes DisplayMode { get; }
    }
}
