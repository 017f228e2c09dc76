
/*
 * Trace whose data is a single point waveform.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface ITimeFrequencyPointTrace : ITrace, IResult, IConfigurationExchange
    {
        PointWaveform PointWaveform { get;  }
    }
}
