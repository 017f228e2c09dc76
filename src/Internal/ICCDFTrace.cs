using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// This interface defines the behavior for ACLRTraceGetProbability used by ModAccSpecGetProbability.
    /// </summary>
    internal interface ICCDFTrace : IBaseAnalogWaveformTrace
    {
        /// <summary>
        /// Holds the Gaussian reference probability curve and the measured probability curve as two
        /// waveforms.
        /// </summary>
        AnalogWaveform<float> GaussianProbabilitiesAnalogWaveform { get; }
        /// <summary>
        /// The measured probabilities.
        /// </summary>
        AnalogWaveform<float> ProbabilitiesAnalogWaveform { get; }
    }
}
