using NationalInstruments.InstrumentFramework.RFSigAn.SourceModel;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.SourceModel.Envoys;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModelForInstrumentStudio
{
    /// <summary>
    /// Class representing the <see cref="IInitializeEnvoy"/> for a MeasurementStudio document.
    /// </summary>
    [ExportEnvoyServiceFactory(typeof(IInitializeEnvoy))]
    [BindsToModelDefinitionType(InstrumentFactoryForInstrumentStudio.UnlocalizedInstrumentName)]
    [PartMetadata("RequiredFeatureToggle", "TaskPanels.EnableRFSigAnInInstrumentStudio")]
    public sealed class TaskInitializeEnvoyFactory : BaseTaskInitializeEnvoyFactory
    {
    }

    /// <summary>
    /// Class representing the <see cref="IInitializeEnvoy"/> for a unified document based MeasurementStudio RFmx instrument.
    /// </summary>
    [ExportEnvoyServiceFactory(typeof(IInitializeEnvoy))]
    [BindsToModelDefinitionType(UnifiedTaskDocumentType.ModelIdentifier)]
    [PartMetadata("RequiredFeatureToggle", "TaskPanels.EnableRFSigAnInInstrumentStudio")]
    public sealed class UnifiedTaskInitializeEnvoyFactory : BaseUnifiedTaskInitializeEnvoyFactory
    {
    }
}
