// Stand-in for the host's base class of envoy service factories.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Base class of a factory that creates an envoy service.
    /// </summary>
    public abstract class EnvoyServiceFactory
    {
        /// <summary>
        /// Creates the service.
        /// </summary>
        protected abstract EnvoyService CreateService();
    }
}
