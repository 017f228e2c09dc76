namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Marks view models of spectral flatness traces.
    /// </summary>
    internal interface ISpectralFlatnessTraceViewModel : IBaseSpectrumTraceViewModel
    {
    }
}
