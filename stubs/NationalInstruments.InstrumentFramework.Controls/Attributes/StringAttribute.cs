// Stand-in for the host framework's string attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds a string.
    /// </summary>
    public class StringAttribute : Attribute<string>, IStringAttribute
    {
        /// <summary>
        /// Creates a string attribute.
        /// </summary>
        public StringAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, string value, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, value, availableInMonitorMode)
        {
        }

        /// <inheritdoc/>
        public IStringViewModelAttribute CreateStringViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null, string name = null)
        {
            return new StringViewModelAttribute(attributeUpdateStrategy, this, parent, name ?? this.Label, StringControlType.Name, ViewModelAttributeOptions.None, false);
        }

        /// <inheritdoc/>
        public IStringViewModelAttribute CreateReadOnlyStringViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name, StringControlType controlType = StringControlType.Name, ViewModelAttributeOptions options = ViewModelAttributeOptions.None)
        {
            return new StringViewModelAttribute(attributeUpdateStrategy, this, parent, name, controlType, options, true);
        }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null)
        {
            return this.CreateStringViewModelAttribute(attributeUpdateStrategy, parent);
        }
    }
}
