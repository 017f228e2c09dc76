using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Helpers that create repeated attribute groups.
    /// </summary>
    public static class RepeatedAttributeGroupFactory
    {
        /// <summary>
        /// Creates a repeated attribute group
        /// </summary>
        /// <param name="attributes">the attributes included in the repeated attribute group.</param>
        /// <param name="repeatedAttributesCollections">the driver attributes collections for each individual attribute tier</param>
        /// <returns>The repeated attribute group</returns>
        public static IRepeatedAttributeGroup CreateRepeatedAttributeGroup(List<IDriverAttribute> attributes, List<IRepeatedAttributesCollection> repeatedAttributesCollections)
        {
            // The lists are handed over as they are, so later edits by the caller are not isolated
            // from the group.
            return new RepeatedAttributeGroup(attributes, repeatedAttributesCollections);
        }

        /// <summary>
        /// Creates a repeated attribute group
        /// </summary>
        /// <param name="attributes">the attributes included in the repeated attribute group.</param>
        /// <param name="repeatedAttributesCollections">the driver attributes collections for each individual attribute tier.</param>
        /// <param name="attributesThatOverrideDriverDefault">list of attributes to not call ResetValueToDefault on in SetVectorApplyDefaultsRequested.</param>
        /// <returns>The repeated attribute group</returns>
        public static IRepeatedAttributeGroup CreateRepeatedAttributeGroup(
            List<IDriverAttribute> attributes,
            List<IRepeatedAttributesCollection> repeatedAttributesCollections,
            List<string> attributesThatOverrideDriverDefault)
        {
            // Attributes named in the last list are skipped when defaults are reapplied, so values
            // they override are kept.
            return new RepeatedAttributeGroup(attributes, repeatedAttributesCollections, attributesThatOverrideDriverDefault);
        }
    }
}
