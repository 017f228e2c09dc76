using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Specifies whether the frequency axis is relative or absolute
    /// </summary>
    internal enum FrequencyAxisTypeEnum
    {
        /// <summary>
        /// Absolute or relative frequency axis.
        /// </summary>
        Absolute, Relative
    }

    /// <summary>
    /// It should contain access to the spectrum-related trace information.
    /// </summary>
    internal interface IBaseSpectrumTrace : ITrace
    {
        /// <summary>
        /// The frequency axis type shown when the trace is first displayed.
        /// </summary>
        FrequencyAxisTypeEnum DefaultFrequencyAxisType { get; }
        /// <summary>
        /// Center frequency of the spectrum.
        /// </summary>
        double CenterFrequency { get; }
    }

    /// <summary>
    /// It should contain access to the analog waveform-related trace information.
    /// </summary>
    internal interface IBaseAnalogWaveformTrace : ITrace
    {
    }

    /// <summary>
    /// It should contain access to the constellation trace-related trace information.
    /// </summary>
    internal interface IConstellationTrace : ITrace
    {
        /// <summary>
        /// When the user selects a user define trace attribute, this will be called to obtain the relevant trace in the driver source classs.
        /// This is used when list modulation is turned on.
        /// </summary>
        /// <param name="selectedIndexValues">The set of selected indices that are valid for this trace.</param>
        IEnumerable<GenericWaveform<ComplexSingle>> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues);

        /// <summary>
        /// When the user selects a user define trace attribute, this will be called to obtain the relevant trace in the driver source classs.
        /// This is used when list modulation is turned off.
        /// </summary>
        IEnumerable<GenericWaveform<ComplexSingle>> GetDefaultTraceData();
    }
}
