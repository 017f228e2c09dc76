/*
 * Describes one repeated group of driver attributes: its own attribute list and nested
 * collections, queries over them, a state check against device capabilities, and copying values in
 * from another group.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IRepeatedAttributeGroup : IAttributeSource
    {
        /// <summary>
        /// Both lists are mutable List instances, so callers can add or remove entries directly.
        /// </summary>
        List<IDriverAttribute> Attributes { get; }
        List<IRepeatedAttributesCollection> RepeatedAttributesCollections { get; }
        IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault();
        IEnumerable<IRepeatedAttributesCollection> GetAllChildCollections();
        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        void CheckState(IEnumerable<IDriverAttribute> attributes,
            IRepeatedAttributeSourceManager collectionManager,
            IDeviceCapabilities deviceCapabilities);

        // Overwrite current attributes' values with values from the other attributes
        void Overwrite(IRepeatedAttributeGroup otherAttributeGroup,
            IRepeatedAttributeSourceManager repeatedAttributeSourceManager);
    }
}
