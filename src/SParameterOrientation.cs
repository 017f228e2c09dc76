namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Specifies orientation for S-parameter
    /// </summary>
    public enum SParameterOrientation
    {
        /// <summary>
        /// S-parameter towards DUT from port 1.
        /// </summary>
        Port1TowardsDUT,

        /// <summary>
        /// S-parameter towards DUT from port 2.
        /// </summary>
        Port2TowardsDUT,
    }
}
