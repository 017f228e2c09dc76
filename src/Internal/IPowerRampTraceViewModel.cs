namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Marks view models of power ramp traces.
    /// </summary>
    internal interface IPowerRampTraceViewModel : IBaseAnalogWaveformTraceViewModel
    {
    }
}
