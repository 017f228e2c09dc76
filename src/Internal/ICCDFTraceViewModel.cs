namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Marks view models of complementary cumulative distribution traces.
    /// </summary>
    internal interface ICCDFTraceViewModel : IBaseAnalogWaveformTraceViewModel
    {
    }
}
