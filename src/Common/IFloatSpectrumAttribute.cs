using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Defines an attribute that stores float type Spectrum and its units.
    /// </summary>
    public interface IFloatSpectrumAttribute : NationalInstruments.InstrumentFramework.IAttribute
    {
        /// <summary>
        /// Gets the Spectrum.
        /// </summary>
        new Spectrum<float> CurrentValue { get; }

        /// <summary>
        /// Gets the Spectrum's minimum value.
        /// </summary>
        float Minimum { get; }

        /// <summary>
        /// Gets the Spectrum's maximum value.
        /// </summary>
        float Maximum { get; }

        /// <summary>
        /// Gets the Spectrum's units.
        /// </summary>
        IUnits Units { get; }

        /// <summary>
        /// Gets the Spectrum's name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Updates the waveform.
        /// </summary>
        /// <param name="spectrum">New Spectrum.</param>
        /// <param name="minimum">New Spectrum's minimum value.</param>
        /// <param name="maximum">New Spectrum's maximum value.</param>
        /// <param name="units">New Spectrum's units.</param>
        /// <param name="name">New Spectrum's name.</param>
        void UpdateSpectrum(Spectrum<float> spectrum, float minimum, float maximum, IUnits units,
            string name);

        /// <summary>
        /// Hides the base Duplicate so that the copy is returned as the spectrum attribute type.
        /// </summary>
        new IFloatSpectrumAttribute Duplicate();
    }
}
