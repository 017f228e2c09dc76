using NationalInstruments.Controls;
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Defines an annotation or marker used to highlight or associate specific regions or points on the plot.
    /// </summary>
    internal struct AnnotationViewModel
    {
        /// <summary>
        /// Gets or sets a value that specifies a horizontal range to annotate on the plot.
        /// </summary>
        /// <value>
        /// The range to annotate on the plot.
        /// </value>
        public Range<double> HorizontalRange { get; set; }

        /// <summary>
        /// Gets or sets a value that specifies a vertical range to annotate on the plot.
        /// </summary>
        /// <value>
        /// The range to annotate on the plot.
        /// </value>
        public Range<double> VerticalRange { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the fill color.
        /// </summary>
        /// <value>
        /// The fill color.
        /// </value>
        public Brush Fill { get; set; }

        /// <summary>
        /// Gets or sets the stroke color.
        /// </summary>
        /// <value>
        /// The stroke color.
        /// </value>
        public Brush Stroke { get; set; }
    }
}
