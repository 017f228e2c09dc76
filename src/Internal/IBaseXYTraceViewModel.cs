using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model of an XY trace: the axes and the X-axis settings its graph binds to.
    /// </summary>
    internal interface IBaseXYTraceViewModel : ITraceViewModel
    {
        /// <summary>
        /// Axes of the graph.
        /// </summary>
        AxisCollection Axes { get; }

        /// <summary>
        /// Scale of the X axis, linear or logarithmic.
        /// </summary>
        RangeScaleKind ScaleKind { get; }

        /// <summary>
        /// Formatter of the X-axis labels.
        /// </summary>
        ValueFormatter XAxisValueFormatter { get; }

        /// <summary>
        /// Major divisions of X axis.
        /// </summary>
        RangeLabeledDivisions XAxisMajorDivisions { get; }

        /// <summary>
        /// How the X axis fits itself to the data.
        /// </summary>
        RangeAdjuster XAxisAutoScale { get; }

        /// <summary>
        /// How the Y axis is divided.
        /// </summary>
        RangeDivisionsMode YAxisMajorDivisionsMode { get; }
    }
}
