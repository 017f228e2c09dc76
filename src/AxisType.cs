namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// The kind of values an axis of a chart shows.
    /// </summary>
    public enum AxisType
    {
        /// <summary>
        /// Real values, such as times or frequencies.
        /// </summary>
        Double,

        /// <summary>
        /// Whole numbers, such as symbol or sample indices.
        /// </summary>
        Integer,
    }
}
