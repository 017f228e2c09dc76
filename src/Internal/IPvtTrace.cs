using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Power versus time trace with per-segment data chosen by the selected indices.
    /// </summary>
    internal interface IPvtTrace : IBasePowerWaveformTrace, IBaseAnalogWaveformTrace, ITrace, IResult, IConfigurationExchange
    {
        /// <summary>
        /// Gets the y axis label corresponding to the index selector in the viewer
        /// </summary>
        public string YAxisLabel { get; }

        /// <summary>
        /// Gets the analog waveform of power versus time for the selected segment
        /// </summary>
        public IEnumerable<AnalogWaveform<float>> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndices);

        /// <summary>
        /// Gets the default analog waveform of power versus time.
        /// </summary>
        public IEnumerable<AnalogWaveform<float>> GetDefaultTraceData();
    }
}
