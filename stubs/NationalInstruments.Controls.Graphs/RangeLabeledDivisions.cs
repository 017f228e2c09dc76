// Stand-in for the host graph's labeled divisions of an axis range.
using System.Windows.Media;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Axis divisions with a label at each tick.
    /// </summary>
    public class RangeLabeledDivisions : RangeDivisions
    {
        /// <summary>
        /// Gets or sets the presenter that turns tick values into labels.
        /// </summary>
        public ValuePresenter LabelPresenter { get; set; }

        /// <summary>
        /// Gets or sets the brush of the labels.
        /// </summary>
        public Brush LabelBrush { get; set; }
    }
}
