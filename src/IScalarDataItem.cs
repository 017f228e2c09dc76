namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A labeled scalar result with its values and units.
    /// </summary>
    public interface IScalarDataItem
    {
        /// <summary>
        /// Label shown for the scalar result.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// One string for each value the item holds.
        /// </summary>
        string[] Values { get; }

        string Units { get; }
    }
}
