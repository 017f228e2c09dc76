using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Defines an attribute that stores float type AnalogWaveform and its units.
    /// </summary>
    public interface IFloatWaveformAttribute : NationalInstruments.InstrumentFramework.IAttribute
    {
        /// <summary>
        /// Gets the waveform.
        /// </summary>
        new AnalogWaveform<float> CurrentValue { get; }

        /// <summary>
        /// Gets the waveform's minimum value.
        /// </summary>
        float Minimum { get; }

        /// <summary>
        /// Gets the waveform's maximum value.
        /// </summary>
        float Maximum { get; }

        /// <summary>
        /// Gets the waveform's units.
        /// </summary>
        IUnits Units { get; }

        /// <summary>
        /// Gets the waveform's name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Updates the waveform.
        /// </summary>
        /// <param name="analogWaveform">New waveform.</param>
        /// <param name="minimum">New waveform's minimum value.</param>
        /// <param name="maximum">New waveform's maximum value.</param>
        /// <param name="units">New waveform's units.</param>
        /// <param name="name">New waveform's name.</param>
        void UpdateWaveform(AnalogWaveform<float> analogWaveform, float minimum, float maximum, IUnits units,
            string name);

        /// <summary>
        /// Hides the base Duplicate so that the copy is returned as the waveform attribute type.
        /// </summary>
        new IFloatWaveformAttribute Duplicate();
    }
}
