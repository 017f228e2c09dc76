namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Enumerates the kinds of active signal configuration.
    /// </summary>
    public enum SignalConfigurationType
    {
        /// <summary>
        /// None means there is no active signal and no active list.
        /// </summary>
        None,
        Signal,
        List,
    }
}
