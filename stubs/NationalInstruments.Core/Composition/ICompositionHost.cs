// Stand-in for the host's composition host, which hands out the shared services it composed.
namespace NationalInstruments.Composition
{
    /// <summary>
    /// Gives access to the services the host composed.
    /// </summary>
    public interface ICompositionHost
    {
        /// <summary>
        /// Returns the shared service exported as <typeparamref name="T"/>.
        /// </summary>
        T GetSharedExportedValue<T>();
    }
}
