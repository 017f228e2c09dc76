// Stand-in for the host's common waveform interface.
namespace NationalInstruments
{
    /// <summary>
    /// A run of samples.
    /// </summary>
    public interface IWaveform
    {
        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        int SampleCount { get; }
    }
}
