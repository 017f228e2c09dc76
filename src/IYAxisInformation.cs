using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Used to obtain information about the Y-axis
    /// </summary>
    public interface IYAxisInformation : IAxisInformation
    {
        /// <summary>
        /// Turning Y-axis string values.
        /// </summary>
        ValuePresenter ValuePresenter { get; }

        /// <summary>
        /// Default maximum value for the Y-axis of this trace.
        /// </summary>
        double DefaultMaximumValue { get; }

        /// <summary>
        /// Default minimum value for the Y-axis of this trace.
        /// </summary>
        double DefaultMinimumValue { get; }

        /// <summary>
        /// Whether the 'Auto' option should be visible in the settings panel for the maximum value for the Y-axis of this trace.
        /// </summary>
        bool IsAutoScaleSupported { get; }

        /// <summary>
        /// The default value for auto-scaling for the Y-axis of this trace.
        /// </summary>
        bool DefaultAutoScaleValue { get; }
    }
}
