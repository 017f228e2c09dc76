/*
 * Holds one repeated set of driver attributes plus nested repeated-attribute collections, and
 * gives recursive operations over both. Checking, synchronized-attribute collection,
 * child-collection listing and driver-default lookup handle this group's own attributes first and
 * then recurse into the nested collections. Overwrite copies authored values by tag from another
 * group, resets the rest, and then overwrites nested collections in pairs by index. Cloning is not
 * supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class RepeatedAttributeGroup : IRepeatedAttributeGroup
    {
        private readonly List<IDriverAttribute> _attributes;
        private readonly List<IRepeatedAttributesCollection> _repeatedAttributesCollections;
        /// <summary>
        /// Tags of attributes that override the driver default. They are resolved against
        /// _attributes when GetAttributesThatOverrideDriverDefault is called.
        /// </summary>
        private readonly List<string> _attributeTagsThatOverrideDriverDefault;

        public RepeatedAttributeGroup(List<IDriverAttribute> attributes,
            List<IRepeatedAttributesCollection> repeatedAttributesCollections) : this(attributes,
            repeatedAttributesCollections, new List<string>())
        {
        }

        public RepeatedAttributeGroup(List<IDriverAttribute> attributes,
            List<IRepeatedAttributesCollection> repeatedAttributesCollections,
            List<string> attributeTagsThatOverrideDriverDefault)
        {
            _attributes = attributes;
            _repeatedAttributesCollections = repeatedAttributesCollections;
            _attributeTagsThatOverrideDriverDefault = attributeTagsThatOverrideDriverDefault;
        }

        public List<IDriverAttribute> Attributes => _attributes;

        public List<IRepeatedAttributesCollection> RepeatedAttributesCollections => _repeatedAttributesCollections;

        public IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault()
        {
            var returnValue = new List<IDriverAttribute>();
            foreach (string tag in _attributeTagsThatOverrideDriverDefault)
            {
                // First throws InvalidOperationException when no attribute has this tag. A tag
                // listed twice adds the same attribute twice.
                var attributeThatOverridesDriverDefault = _attributes.First(a => a.Tag.Equals(tag));
                returnValue.Add(attributeThatOverridesDriverDefault);
            }

            foreach (var repeatedAttributesCollection in _repeatedAttributesCollections)
            {
                // Nested collections' overrides are appended after this group's own.
                returnValue.AddRange(repeatedAttributesCollection.GetAttributesThatOverrideDriverDefault());
            }
            return returnValue;
        }

        public IAttributeSource Clone() => throw new NotSupportedException();

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var attributes = new List<IAttribute>();
            attributes.AddRange(Attributes);
            // Own attributes come first, then each nested collection's in list order.
            RepeatedAttributesCollections.ForEach(collection => attributes.AddRange(collection.CollectSynchronizedAttributes()));
            return attributes;
        }

        IEnumerable<NationalInstruments.InstrumentFramework.IAttribute> IAttributeSource.CollectSynchronizedAttributes() => CollectSynchronizedAttributes();

        public IEnumerable<IRepeatedAttributesCollection> GetAllChildCollections()
        {
            var collections = new List<IRepeatedAttributesCollection>();
            collections.AddRange(RepeatedAttributesCollections);
            // Direct collections are listed first, then each one's descendants. This is not a
            // strict breadth-first order below the first level.
            RepeatedAttributesCollections.ForEach(collection => collections.AddRange(collection.GetAllChildCollections()));
            return collections;
        }

        /// <inheritdoc />
        public IEnumerable<NationalInstruments.InstrumentFramework.IAttribute> GetAttributesCausingLayoutChange()
        {
            return Enumerable.Empty<IAttribute>();
        }

        public void CheckState(
            IEnumerable<IDriverAttribute> attributes,
            IRepeatedAttributeSourceManager collectionManager,
            IDeviceCapabilities deviceCapabilities)
        {
            // Every attribute is checked against the full attributes sequence passed in, not only
            // this group's attributes.
            foreach (IDriverAttribute attribute in Attributes)
            {
                attribute.CheckState(attributes, deviceCapabilities);
            }

            foreach (IRepeatedAttributesCollection collection in RepeatedAttributesCollections)
            {
                collection.CheckState(attributes, collectionManager, deviceCapabilities);
            }
        }

        public void Overwrite(IRepeatedAttributeGroup otherAttributeGroup,
            IRepeatedAttributeSourceManager repeatedAttributeSourceManager)
        {
            var authoredAttributes = otherAttributeGroup.Attributes.Where(attribute => attribute.IsAuthored);
            var authoredAttributesTags = authoredAttributes.Select(attribute => attribute.Tag);
            // This group's attributes are matched by tag to the other group's authored attributes.
            // Unauthored attributes in the other group are ignored.
            var attributesToSync = Attributes.Where(attribute => authoredAttributesTags.Contains(attribute.Tag));
            InstrumentMementoUtility.SynchronizeAttributes(authoredAttributes, attributesToSync);
            // The synchronized attributes are marked dirty only after their values have been
            // synchronized.
            attributesToSync.ForEach(attribute => attribute.MarkDirty());
            // Any attribute without an authored counterpart is reset, so the group ends up
            // matching only what was authored in the other group.
            Attributes.Where(attribute => !attributesToSync.Contains(attribute)).ForEach(attribute => attribute.ResetAttribute());
            // Collections are paired by position. ElementAt throws ArgumentOutOfRangeException if
            // the other group has fewer collections.
            RepeatedAttributesCollections.ForEach((collection, index) =>
                collection.Overwrite(otherAttributeGroup.RepeatedAttributesCollections.ElementAt(index), repeatedAttributeSourceManager));
        }
    }
}
