namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Marks view models of phase and amplitude versus time traces that show all segments.
    /// </summary>
    internal interface IPAVTAllSegmentsTraceViewModel : IBaseAnalogWaveformTraceViewModel
    {
    }
}
