// Stand-in for the host framework's waveform file types.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// File formats a waveform file may have.
    /// </summary>
    public enum WaveformFileType
    {
        /// <summary>
        /// A TDMS file.
        /// </summary>
        TDMS,
    }
}
