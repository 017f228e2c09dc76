using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.SourceModel.Envoys;

namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModel
{
    /// <summary>
    /// This factory creates an initialize envoy for RF Signal Analyzer documents
    /// (unsaved tasks with an associated SFP) if such a task exists.
    /// This initialize envoy sets up the source model for the task document type.
    /// </summary>
    [ExportEnvoyServiceFactory(typeof(IInitializeEnvoy))]
    [BindsToModelDefinitionType("NationalInstruments.InstrumentFramework.RFSigAn")]
    public sealed class TaskInitializeEnvoyFactory : BaseTaskInitializeEnvoyFactory
    {
    }
}
