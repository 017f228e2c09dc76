using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Defines an attribute that stores float type Spectrum array.
    /// </summary>
    public interface IFloatSpectrumArrayAttribute : NationalInstruments.InstrumentFramework.IAttribute
    {
        /// <summary>
        /// Gets the waveform array.
        /// </summary>
        new Spectrum<float>[] CurrentValue { get; }

        /// <summary>
        /// Updates the waveform array.
        /// </summary>
        /// <param name="spectrums">New waveform array.</param>
        void UpdateSpectrum(Spectrum<float>[] spectrums);
    }
}
