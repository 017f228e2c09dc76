/*
 * Holds the auto-layout switch as a synchronized attribute and exposes it to the UI through a
 * view-model attribute built with the caller's update strategy.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.FeatureToggles;
    using NationalInstruments.InstrumentFramework;

    internal sealed class LayoutSettings : ILayoutSettings, IAttributeSource
    {
        private IBooleanAttribute _autoLayoutEnabledAttribute;

        public LayoutSettings()
        {
            Initialize();
        }

        public bool AutoLayoutEnabled => _autoLayoutEnabledAttribute.CurrentValue;

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            yield return _autoLayoutEnabledAttribute;
        }

        /// <summary>
        /// No setting here triggers a relayout by itself.
        /// </summary>
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange() => Enumerable.Empty<IAttribute>();

        public IAttributeSource Clone()
        {
            throw new System.NotSupportedException();
        }

        public IBooleanViewModelAttribute CreateAutoLayoutEnabledViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy)
        {
            return _autoLayoutEnabledAttribute.CreateBooleanViewModelAttribute(attributeUpdateStrategy);
        }

        private void Initialize()
        {
            // Auto layout starts enabled; the attribute is writable by users and updated from its
            // source.
            _autoLayoutEnabledAttribute = AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Source, new HelpSource(), initialValue: true);
        }
    }
}
