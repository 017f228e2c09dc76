// Stand-in for the host's envoy service that sets up a document's source model.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// The envoy service that sets up the source model of a document.
    /// </summary>
    public interface IInitializeEnvoy
    {
    }
}
