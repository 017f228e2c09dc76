// Stand-in for the host's base class of the factory of the initialize envoy of a unified task document.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Base class of the factory of the initialize envoy of a unified task document.
    /// </summary>
    public abstract class BaseUnifiedTaskInitializeEnvoyFactory
    {
    }
}
