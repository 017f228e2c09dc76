// Stand-in for the host framework's boolean view-model attribute interface.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows a boolean attribute.
    /// </summary>
    public interface IBooleanViewModelAttribute : IViewModelAttribute
    {
        /// <summary>
        /// Gets or sets the value; setting it updates the model attribute, and null reads as off.
        /// </summary>
        bool? CurrentValue { get; set; }
    }
}
