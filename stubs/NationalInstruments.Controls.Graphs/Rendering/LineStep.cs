// Stand-in for the host graph's step styles of a line plot.
namespace NationalInstruments.Controls.Rendering
{
    /// <summary>
    /// How a line plot steps from one data point to the next.
    /// </summary>
    public enum LineStep
    {
    }
}
