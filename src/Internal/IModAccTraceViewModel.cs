namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Marks view models of modulation accuracy traces.
    /// </summary>
    internal interface IModAccTraceViewModel : IBaseAnalogWaveformTraceViewModel
    {
    }
}
