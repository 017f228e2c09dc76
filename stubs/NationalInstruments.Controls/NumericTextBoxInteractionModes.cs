// Stand-in for the host control library's ways a numeric text box can be used.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// How the user changes the value of a numeric text box.
    /// </summary>
    public enum NumericTextBoxInteractionModes
    {
        /// <summary>
        /// The value is typed in.
        /// </summary>
        TextInput,

        /// <summary>
        /// The value is edited in place and committed when editing ends.
        /// </summary>
        Editing,

        /// <summary>
        /// The value is typed in or stepped with the box's adjusting buttons.
        /// </summary>
        AdjustingTextBox
    }
}
