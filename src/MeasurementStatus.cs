namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Enumerates measurement status.
    /// </summary>
    public enum MeasurementStatus
    {
        /// <summary>
        /// The status values are declared in the order a measurement moves through them, from Idle
        /// through InProgress to Completed.
        /// </summary>
        Idle,
        InProgress,
        Completed,
    }
}
