namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents an object that is interested in learning when an <see cref="IRepeatedAttributesCollection"/> gets resized, after its initialization.
    /// </summary>
    public interface IAttributeCollectionObserver
    {
        /// <summary>
        /// Called only when the observed collection is resized after its initialization, not for
        /// the sizing done while it is first built.
        /// </summary>
        void OnAttributeCollectionResize();
    }
}
