// Stand-in for the host's base class of envoy services.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Base class of the services an envoy service factory creates.
    /// </summary>
    public abstract class EnvoyService
    {
    }
}
