namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Marks analog waveform traces that show power, whose Y axis follows the reference level.
    /// </summary>
    internal interface IBasePowerWaveformTrace : IBaseAnalogWaveformTrace
    {
    }
}
