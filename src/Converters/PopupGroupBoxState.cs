namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
    /// <summary>
    /// Enumerates the display states of a popup group box.
    /// </summary>
    public enum PopupGroupBoxState
    {
        /// <summary>
        /// The two display states of a popup group box: shown large or collapsed.
        /// </summary>
        Large,
        /// <summary>
        /// Collapsed hides the content of the group box.
        /// </summary>
        Collapsed,
    }
}
