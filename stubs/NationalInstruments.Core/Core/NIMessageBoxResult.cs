// Stand-in for the host's message box results.
namespace NationalInstruments.Core
{
    /// <summary>
    /// The button the user chose in a message box.
    /// </summary>
    public enum NIMessageBoxResult
    {
        /// <summary>
        /// OK was chosen.
        /// </summary>
        OK,

        /// <summary>
        /// Yes was chosen.
        /// </summary>
        Yes,

        /// <summary>
        /// No was chosen, or the box was closed.
        /// </summary>
        No
    }
}
