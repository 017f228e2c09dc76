using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Defines an attribute that stores float type AnalogWaveform array.
    /// </summary>
    public interface IFloatWaveformArrayAttribute : NationalInstruments.InstrumentFramework.IAttribute
    {
        /// <summary>
        /// Gets the waveform array.
        /// </summary>
        new AnalogWaveform<float>[] CurrentValue { get; }

        /// <summary>
        /// Updates the waveform array.
        /// </summary>
        /// <param name="analogWaveforms">New waveform array.</param>
        void UpdateWaveform(AnalogWaveform<float>[] analogWaveforms);
    }
}
