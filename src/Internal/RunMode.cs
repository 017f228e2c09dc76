namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Run mode requested for the instrument; the values 0 and 1 are set explicitly and the third
    /// value follows as 2.
    /// </summary>
    internal enum RunMode
    {
        /// <summary>
        /// Instrument measuring continuously
        /// </summary>
        Running = 0,

        /// <summary>
        /// Instrument remains idle due to waiting on an Execute call.
        /// </summary>
        WaitingOnSingle = 1,

        /// <summary>
        /// The instrument has been started temporarily in SFP mode in order to 
        /// synchronize the debug control states (SFP mode defaults) with the legacy instrument.
        /// </summary>
        DebugModeFirstTimeSync,
    }
}
