namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Specifies type of port connection.
    /// </summary>
    public enum PortConnectionType
    {
        /// <summary>
        /// No single pin.
        /// </summary>
        None,

        /// <summary>
        /// Single pin.
        /// </summary>
        SinglePin,

        /// <summary>
        /// Multiplexed known pin.
        /// </summary>
        MultiplexedKnownPin,

        /// <summary>
        /// Multiplexed unknown pin.
        /// </summary>
        MultiplexedUnknownPin,
    }
}
