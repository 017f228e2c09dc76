// Stand-in for the host control library's states of a spinning image.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// What a spinning image shows.
    /// </summary>
    public enum SpinningImageState
    {
        /// <summary>
        /// The image turns to show that work is going on.
        /// </summary>
        Rotating
    }
}
