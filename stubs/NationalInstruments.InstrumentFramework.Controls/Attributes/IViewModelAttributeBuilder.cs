// Stand-in for the host framework's builder that collects view-model attributes.
namespace NationalInstruments.InstrumentFramework.RF
{
    /// <summary>
    /// Collects view-model attributes.
    /// </summary>
    public interface IViewModelAttributeBuilder
    {
        /// <summary>
        /// Adds a view-model attribute.
        /// </summary>
        void AddItem(IViewModelAttribute viewModelAttribute);
    }
}
