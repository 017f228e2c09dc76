/*
 * Pairs one driver data attribute with a boolean visibility attribute created here and a label
 * strategy. Querying skips the driver when the data attribute is not viewable. Synchronization
 * covers both attributes, while GetDriverAttributes returns only the data attribute.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PlotSpecification : IPlotSpecification
    {
        private readonly IPlotLabelStrategy _labelStrategy;

        public PlotSpecification(IDriverAttribute dataAttribute, IPlotLabelStrategy labelStrategy)
        {
            DataAttribute = dataAttribute;
            _labelStrategy = labelStrategy;
            // Each specification owns a fresh visibility attribute.
            VisibilityAttribute = CreatePlotVisibilityAttribute();
        }

        public IDriverAttribute DataAttribute { get; }

        public IBooleanAttribute VisibilityAttribute { get; }

        /// <summary>
        /// Read from the strategy on every access and not cached.
        /// </summary>
        public string Label => _labelStrategy.Label;

        public bool Viewable => DataAttribute.Viewable;

        public void CheckState(IEnumerable<IDriverAttribute> attribute, IDeviceCapabilities deviceCapabilities) => DataAttribute.CheckState(attribute, deviceCapabilities);

        public void Query(IDriverOperations driverOperations)
        {
            if (DataAttribute.Viewable)
            {
                DataAttribute.Query(driverOperations);
            }
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes() => new List<IAttribute> { DataAttribute, VisibilityAttribute };

        public IReadOnlyCollection<IDriverAttribute> GetDriverAttributes() => new List<IDriverAttribute>
        {
            DataAttribute
        };

        private IBooleanAttribute CreatePlotVisibilityAttribute()
        {
            // Always read-write and only synchronous; because it is typed as a boolean attribute
            // rather than a driver attribute, GetDriverAttributes leaves it out.
            return AttributeFactory.CreateBooleanAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.OnlySynchronous,
                new HelpSource(),
                true);
        }
    }
}
