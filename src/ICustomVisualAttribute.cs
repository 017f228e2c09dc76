namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents an attribute that is displayed with a custom visual.
    /// </summary>
    public interface ICustomVisualAttribute
    {
        /// <summary>
        /// Gets the strategy used to create the custom visual.
        /// </summary>
        ICustomVisualStrategy CustomVisualStrategy { get; }
    }
}
