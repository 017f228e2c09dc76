// Stand-in for the host's message box button sets.
namespace NationalInstruments.Core
{
    /// <summary>
    /// The buttons a message box shows.
    /// </summary>
    public enum NIMessageBoxButton
    {
        /// <summary>
        /// An OK button.
        /// </summary>
        OK,

        /// <summary>
        /// Yes and No buttons.
        /// </summary>
        YesNo
    }
}
