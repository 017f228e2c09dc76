namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents a runtime custom label calculated from the <see cref="IAttribute"/> it belongs to.
    /// </summary>
    public interface ILabelStrategy
    {
        /// <summary>
        /// Get the runtime custom label of this label strategy.
        /// </summary>
        /// <returns>The runtime custom label of this label strategy.</returns>
        string GetLabel();
    }
}
