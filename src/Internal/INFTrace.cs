/*
 * Trace whose data is one point waveform, exposed as NoiseFigureTrace.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface INFTrace : ITrace, IResult, IConfigurationExchange
    {
        public PointWaveform NoiseFigureTrace { get; }
    }
}
