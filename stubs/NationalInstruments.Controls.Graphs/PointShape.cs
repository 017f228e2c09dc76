// Stand-in for the host graph's point marker shapes.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// The shape drawn at each data point.
    /// </summary>
    public enum PointShape
    {
        /// <summary>
        /// An ellipse.
        /// </summary>
        Ellipse,

        /// <summary>
        /// A rectangle.
        /// </summary>
        Rectangle,

        /// <summary>
        /// A plus sign.
        /// </summary>
        Plus
    }
}
