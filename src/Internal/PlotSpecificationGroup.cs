/*
 * Groups a fixed set of plot specifications and repeated-attribute collections so they can be
 * treated as one repeated attribute group. The plot specifications' driver attributes and the
 * collections are copied into lists once, at construction. Attribute collection, state checks and
 * child-collection walks go to the plot specifications first and then to the collections.
 * Layout-change and driver-default queries return nothing, and overwriting or cloning throws
 * NotSupportedException.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PlotSpecificationGroup : IPlotSpecificationGroup
    {
        public PlotSpecificationGroup(IReadOnlyCollection<IPlotSpecification> plotSpecifications,
            IEnumerable<IRepeatedAttributesCollection> repeatedAttributesCollections)
        {
            PlotSpecifications = plotSpecifications;
            // ToList takes a snapshot, so driver attributes that the plot specifications return
            // after construction are not included here.
            Attributes = PlotSpecifications.SelectMany(x => x.GetDriverAttributes()).ToList();
            // The caller's sequence is copied, so changes made to it later do not affect this
            // group.
            RepeatedAttributesCollections = repeatedAttributesCollections.ToList();
        }

        public List<IDriverAttribute> Attributes { get; }
        public List<IRepeatedAttributesCollection> RepeatedAttributesCollections { get; }

        #region IPlotSpecificationGroup

        public IReadOnlyCollection<IPlotSpecification> PlotSpecifications { get; }

        #endregion

        #region IRepeatedAttributeGroup

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // Plot specification attributes come first in the result and collection attributes
            // after them. For example, specs giving [a, b] and one collection giving [c] yield [a,
            // b, c].
            var returnValue = PlotSpecifications.SelectMany(x => x.CollectSynchronizedAttributes()).ToList();
            var repeatedAttributesCollectionAttributes = RepeatedAttributesCollections
                .SelectMany(x => x.CollectSynchronizedAttributes());
            returnValue.AddRange(repeatedAttributesCollectionAttributes);
            return returnValue;
        }

        public void CheckState(
            IEnumerable<IDriverAttribute> attributes,
            IRepeatedAttributeSourceManager collectionManager,
            IDeviceCapabilities deviceCapabilities)
        {
            // Plot specifications are checked before the collections. Only the collections receive
            // the source manager.
            foreach (IPlotSpecification plotSpecification in PlotSpecifications)
            {
                plotSpecification.CheckState(attributes, deviceCapabilities);
            }

            foreach (IRepeatedAttributesCollection collection in RepeatedAttributesCollections)
            {
                collection.CheckState(attributes, collectionManager, deviceCapabilities);
            }
        }

        public IEnumerable<IRepeatedAttributesCollection> GetAllChildCollections()
        {
            var collections = new List<IRepeatedAttributesCollection>();
            collections.AddRange(RepeatedAttributesCollections);
            // Direct collections are listed first, and then each one's descendants in turn. For
            // example, children A and B, where A holds A1, yield [A, B, A1].
            RepeatedAttributesCollections.ForEach(x => collections.AddRange(x.GetAllChildCollections()));
            return collections;
        }

        public IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault()
        {
            // This group never reports driver-default overrides, even when its collections would
            // report some.
            return Enumerable.Empty<IDriverAttribute>();
        }
        #endregion

        #region IAttributeSource

        IEnumerable<IAttribute> IAttributeSource.CollectSynchronizedAttributes()
        {
            // The explicit IAttributeSource member passes through to the public method, so both
            // interfaces give the same list.
            return CollectSynchronizedAttributes();
        }

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            return Enumerable.Empty<IAttribute>();
        }

        public void Overwrite(IRepeatedAttributeGroup otherAttributeGroup,
            IRepeatedAttributeSourceManager repeatedAttributeSourceManager)
        {
            throw new System.NotSupportedException();
        }

        public IAttributeSource Clone()
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
