namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Enumerates the peak search operations of a marker.
    /// </summary>
    public enum MarkerPeakSearch
    {
        /// <summary>
        /// Operations a marker can use to move to a peak. DoNothing leaves the marker where it is.
        /// </summary>
        DoNothing,
        HighestPeak,
        NextHighest,
        NextLeft,
        NextRight,
    }

    /// <summary>
    /// Enumerates the marker types.
    /// </summary>
    public enum MarkerType
    {
        /// <summary>
        /// These values are explicit and the number 2 is not used, so keep each value fixed
        /// wherever the numbers are stored or compared. Regular, FixedReferenceDelta and
        /// FixedXYMarker are the names the views use for Normal, Delta and Fixed.
        /// </summary>
        Off = 0,
        Normal = 1,
        Delta = 3,
        Fixed = 4,
        Regular = Normal,
        FixedReferenceDelta = Delta,
        FixedXYMarker = Fixed,
    }
}
