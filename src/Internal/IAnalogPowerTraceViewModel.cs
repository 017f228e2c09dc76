namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Marks view models of analog power traces.
    /// </summary>
    internal interface IAnalogPowerTraceViewModel : IBaseAnalogWaveformTraceViewModel
    {
    }
}
