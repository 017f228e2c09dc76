// Stand-in for the host framework's boolean attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds a boolean, with the texts shown for true and false.
    /// </summary>
    public class BooleanAttribute : Attribute<bool>, IBooleanAttribute
    {
        /// <summary>
        /// Creates a boolean attribute.
        /// </summary>
        public BooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, bool value, string trueValueAsString, string falseValueAsString, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, value, availableInMonitorMode)
        {
            this.TrueValueAsString = trueValueAsString;
            this.FalseValueAsString = falseValueAsString;
        }

        /// <summary>
        /// Gets the text shown for true.
        /// </summary>
        internal string TrueValueAsString { get; }

        /// <summary>
        /// Gets the text shown for false.
        /// </summary>
        internal string FalseValueAsString { get; }

        /// <inheritdoc/>
        public IBooleanViewModelAttribute CreateBooleanViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null, string name = null, BooleanControlType controlType = BooleanControlType.CheckBox)
        {
            return new BooleanViewModelAttribute(attributeUpdateStrategy, this, parent, name ?? this.Label, controlType);
        }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null)
        {
            return this.CreateBooleanViewModelAttribute(attributeUpdateStrategy, parent);
        }
    }
}
