using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A factory for creating a repeated attribute collection
    /// </summary>
    public static class RepeatedAttributesCollectionFactory
    {
        /// <summary>
        /// A delegate used to create a collection of repeated attributes
        /// </summary>
        public delegate IRepeatedAttributeGroup CreateInstanceDelegate(IRepeatedAttributesCollection parent, int index);

        /// <summary>
        /// Creates a collection of repeated attributes with the given count and index attributes
        /// </summary>
        /// <param name="countAttribute">The attribute used to specify the count of the collection</param>
        /// <param name="indexAttribute">The attribute used to select which element is active</param>
        /// <param name="createInstance">A delegate to call when creating repeated attributes</param>
        /// <returns>The repeated attributes collection</returns>
        public static IRepeatedAttributesCollection CreateRepeatedAttributesCollection(IDriverAttribute countAttribute, IDriverAttribute indexAttribute, CreateInstanceDelegate createInstance)
        {
            // Passes null creation info, which is the same as the overload below with no creation
            // info.
            return new RepeatedAttributesCollection(countAttribute, indexAttribute, createInstance, null);
        }

        /// <summary>
        /// Creates a collection of repeated attributes with the given count and index attributes
        /// </summary>
        /// <param name="countAttribute">The attribute used to specify the count of the collection</param>
        /// <param name="indexAttribute">The attribute used to select which element is active</param>
        /// <param name="createInstance">A delegate to call when creating repeated attributes</param>
        /// <param name="attributeCreationInfo">Reserved for future use when dynamically creating attributes</param>
        /// <returns>The repeated attributes collection</returns>
        public static IRepeatedAttributesCollection CreateRepeatedAttributesCollection(IDriverAttribute countAttribute, IDriverAttribute indexAttribute, CreateInstanceDelegate createInstance, AttributeCreationInfo attributeCreationInfo)
        {
            // The creation info is passed through unchanged, and null is allowed.
            return new RepeatedAttributesCollection(countAttribute, indexAttribute, createInstance, attributeCreationInfo);
        }
    }
}
