using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// This class is used to create different marker objects.
    /// </summary>
    public static class MarkerCollectionFactory
    {
        /// <summary>
        /// Creates a marker collection.
        /// </summary>
        /// <param name="countAttribute">Count Attribute.</param>
        /// <param name="indexAttribute">Index Attribute.</param>
        /// <param name="createInstance">Delegate to create instance.</param>
        /// <param name="peakSearchAttributeTag">Peak search attribute tag.</param>
        /// <param name="typeAttributeTag">Type attribute tag.</param>
        /// <param name="xLocationAttributeTag">X location attribute tag.</param>
        /// <param name="yLocationAttributeTag">Y location attribute tag.</param>
        /// <param name="traceAttributeTag">Trace attribute tag.</param>
        /// <param name="referenceMarkerAttributeTag">Reference marker attribute tag.</param>
        /// <param name="fixedReferenceDeltaAttributeTag">Fixed reference delta attribute tag.</param>
        /// <param name="peakThresholdEnabledAttribute">Peak threshold enabled attribute.</param>
        /// <param name="peakThresholdAttribute">Peak threshold attribute.</param>
        /// <param name="peakExcursionEnabledAttribute">Peak excursion enabled attribute.</param>
        /// <param name="peakExcursionAttribute">Peak excursion attribute.</param>
        /// <returns>A marker collection.</returns>
        public static IMarkerCollection CreateMarkerCollection(IDriverAttribute countAttribute, IDriverAttribute indexAttribute, RepeatedAttributesCollectionFactory.CreateInstanceDelegate createInstance, string peakSearchAttributeTag, string typeAttributeTag, string xLocationAttributeTag, string yLocationAttributeTag, string traceAttributeTag, string referenceMarkerAttributeTag, string fixedReferenceDeltaAttributeTag, IDriverAttribute peakThresholdEnabledAttribute, IDriverAttribute peakThresholdAttribute, IDriverAttribute peakExcursionEnabledAttribute, IDriverAttribute peakExcursionAttribute)
        {
            // All arguments are passed on unchanged and in the same order to the MarkerCollection
            // constructor.
            return new MarkerCollection(countAttribute, indexAttribute, createInstance, peakSearchAttributeTag, typeAttributeTag, xLocationAttributeTag, yLocationAttributeTag, traceAttributeTag, referenceMarkerAttributeTag, fixedReferenceDeltaAttributeTag, peakThresholdEnabledAttribute, peakThresholdAttribute, peakExcursionEnabledAttribute, peakExcursionAttribute);
        }

        /// <summary>
        /// Creates a default marker collection.
        /// </summary>
        /// <returns>A default marker collection.</returns>
        public static IMarkerCollection CreateDefaultMarkerCollection()
        {
            // This collection takes no attributes or tags.
            return new DefaultMarkerCollection();
        }
    }
}
