namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Receives x-axis changes: limits, auto scale and axis type.
    /// </summary>
    internal interface IXAxisChangeObserver
    {
        /// <summary>
        /// Called when the x-axis min max is changed.  This can be a change in x-axis unit, or graph bounds
        /// </summary>
        void OnXAxisMinMaxAttributeChange();

        /// <summary>
        /// Called when the x-axis auto scale value is changed in the UI
        /// </summary>
        void OnXAxisAutoScaleChange();

        /// <summary>
        /// Called when the x-axis type attribute has been changed
        /// </summary>
        void OnXAxisTypeChange();
    }
}
