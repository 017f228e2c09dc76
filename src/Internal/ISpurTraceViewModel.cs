namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Marks view models of spur traces.
    /// </summary>
    internal interface ISpurTraceViewModel : IBaseSpectrumTraceViewModel
    {
    }
}
