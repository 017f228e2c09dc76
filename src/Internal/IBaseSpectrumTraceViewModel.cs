using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spectrum view model that adds X-axis divisions and span.
    /// </summary>
    internal interface IBaseSpectrumTraceViewModel : ITraceViewModel
    {
        /// <summary>
        /// Major divisions of X axis.
        /// </summary>
        RangeLabeledDivisions XAxisMajorDivisions { get; }

        /// <summary>
        /// Minor divisions of X axis.
        /// </summary>
        RangeDivisions XAxisMinorDivisions { get; }

        /// <summary>
        /// X axis span.
        /// </summary>
        double Span { get; }
    }
}
