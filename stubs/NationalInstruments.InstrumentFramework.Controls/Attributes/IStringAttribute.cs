// Stand-in for the host framework's string attribute interface.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds a string.
    /// </summary>
    public interface IStringAttribute : IAttribute
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        string CurrentValue { get; set; }

        /// <summary>
        /// Creates an editable string view-model attribute.
        /// </summary>
        IStringViewModelAttribute CreateStringViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null, string name = null);

        /// <summary>
        /// Creates a read-only string view-model attribute.
        /// </summary>
        IStringViewModelAttribute CreateReadOnlyStringViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name, StringControlType controlType = StringControlType.Name, ViewModelAttributeOptions options = ViewModelAttributeOptions.None);
    }
}
