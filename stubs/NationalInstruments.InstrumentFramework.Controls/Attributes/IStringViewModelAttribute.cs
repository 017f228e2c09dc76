// Stand-in for the host framework's string view-model attribute interface.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows a string attribute.
    /// </summary>
    public interface IStringViewModelAttribute : IViewModelAttribute
    {
        /// <summary>
        /// Gets or sets the value; setting it updates the model attribute.
        /// </summary>
        string CurrentValue { get; set; }
    }
}
