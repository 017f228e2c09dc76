using NationalInstruments.Controls;
using System.Windows;
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Constructs instances of <see cref="AxisDouble"/> with applicable styling.
    /// </summary>
    internal static class AxisFactory
    {
        /// <summary>
        /// Creates an <see cref="AxisDouble"/> suitable as a bottom axis, x-axis formatted with a
        /// double value formatter.
        /// </summary>
        public static AxisDouble CreateDoubleXAxis()
        {
            // The style comes from the shared RFSigAn resource dictionary under a key that must
            // exist there. If the key is missing, the cast gets null and the style is left unset.
            return new AxisDouble
            {
                Name = "XAxis",
                Style = (Style)RFSigAnResources.GetReference()["XAxisDouble"]
            };
        }

        /// <summary>
        /// Creates an <see cref="AxisInt64"/> suitable as a bottom axis, x-axis formatted with a
        /// int value formatter.
        /// </summary>
        public static AxisInt64 CreateIntXAxis()
        {
            // This uses an integer axis type with its own style key, for x-axes whose values are
            // whole numbers.
            return new AxisInt64
            {
                Name = "XAxis",
                Style = (Style)RFSigAnResources.GetReference()["XAxisInt"]
            };
        }

        /// <summary>
        /// Creates an <see cref="AxisDouble"/> suitable as a left axis, y-axis formatted with a
        /// double value formatter.
        /// </summary>
        public static AxisDouble CreateDoubleYAxis()
        {
            return new AxisDouble
            {
                Name = "YAxis",
                Style = (Style)RFSigAnResources.GetReference()["YAxisDouble"]
            };
        }

        /// <summary>
        /// Creates an <see cref="AxisDouble"/> suitable as a left axis, y-axis formatted with a
        /// logarithmic double value formatter.
        /// </summary>
        public static AxisDouble CreateDoubleLogYAxis()
        {
            // This differs from CreateDoubleYAxis only in its style key, which selects the
            // logarithmic y-axis style.
            return new AxisDouble
            {
                Name = "YAxis",
                Style = (Style)RFSigAnResources.GetReference()["YAxisDoubleLog"]
            };
        }

        /// <summary>
        /// Creates an <see cref="AxisDouble"/> suitable as a left axis, y-axis formatted with a
        /// double value formatter, and major tick marks overlayed on the XYTraceGraph.
        /// </summary>
        public static AxisDouble CreateXYTraceDoubleYAxis()
        {
            // This uses the XYTraceGraph style, which overlays major tick marks on the graph.
            return new AxisDouble
            {
                Name = "YAxis",
                Style = (Style)RFSigAnResources.GetReference()["YAxisDoubleXYTrace"]
            };
        }

        /// <summary>
        /// Creates an <see cref="AxisDouble"/> suitable as a bottom axis, x-axis formatted with a
        /// double value formatter for XYTraceGraph.
        /// </summary>
        public static AxisDouble CreateXYTraceDoubleXAxis()
        {
            return new AxisDouble
            {
                Name = "XAxis",
                Style = (Style)RFSigAnResources.GetReference()["XAxisDoubleXYTrace"]
            };
        }
        
        /// <summary>
        /// Creates an <see cref="AxisInt64"/> suitable as a bottom axis, x-axis formatted with a
        /// int value formatter for XYTraceGraph.
        /// </summary>
        public static AxisInt64 CreateXYTraceIntXAxis()
        {
            return new AxisInt64
            {
                Name = "XAxis",
                Style = (Style)RFSigAnResources.GetReference()["XAxisIntXYTrace"]
            };
        }

        /// <summary>
        /// Creates an <see cref="AxisDouble"/> suitable for storing transparency of major axis divisons where
        /// other instances of AxisDouble that also set the transparency but for XYTraceGraph will not dominate.
        /// The style used for this function is identical to the CreateDoubleXAxis function.
        /// </summary>
        public static AxisDouble CreateTransparentDoubleXAxis()
        {
            // This uses the same style key as CreateDoubleXAxis, so only the label brush below
            // distinguishes it.
            var xAxis = new AxisDouble
                {
                Name = "XAxis",
                Style = (Style)RFSigAnResources.GetReference()["XAxisDouble"]
            };
            // Setting the label brush after the style is applied means this transparent brush is
            // the value that stays in effect.
            xAxis.MajorDivisions.LabelBrush = Brushes.Transparent;
            return xAxis;
        }

        /// <summary>
        /// Creates an <see cref="SmithRealAxis"/> suitable as the real axis used in <see cref="SmithChart"/>.
        /// </summary>
        public static SmithRealAxis CreateSmithRealAxis()
        {
            // Smith chart axes are created first and styled afterwards, and the style comes from
            // the same shared resource dictionary.
            var axis = new SmithRealAxis();
            axis.Style = (Style)RFSigAnResources.GetReference()["NISmithChartRealAxisStyle"];
            return axis;
        }

        /// <summary>
        /// Creates an <see cref="SmithImaginaryAxis"/> suitable as the Imaginary axis used in <see cref="SmithChart"/>.
        /// </summary>
        public static SmithImaginaryAxis CreateSmithImaginaryAxis()
        {
            var axis = new SmithImaginaryAxis();
            axis.Style = (Style)RFSigAnResources.GetReference()["NISmithChartImaginaryAxisStyle"];
            return axis;
        }
    }
}
