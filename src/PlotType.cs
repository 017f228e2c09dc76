namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Enumerates the ways a plot can be drawn.
    /// </summary>
    public enum PlotType
    {
        /// <summary>
        /// How plot points are drawn: as bars, as a line only, or as a line with a marker at each
        /// point.
        /// </summary>
        Bar,
        Line,
        LineAndPoint,

        /// <summary>
        /// No particular drawing style, for entries that stand for no single plot.
        /// </summary>
        None,
    }
}
