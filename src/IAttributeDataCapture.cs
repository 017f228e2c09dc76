namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Polled data capture.
    /// </summary>
    public interface IAttributeDataCapture
    {
        /// <summary>
        /// Polled rather than pushed, so each call returns a fresh snapshot of the current scalar
        /// value.
        /// </summary>
        IScalarDataItem CollectData();
    }
}
