using NationalInstruments.InstrumentFramework.RFSigAn.SourceModel;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.ProjectExplorer;
using NationalInstruments.SourceModel.Envoys;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModelForInstrumentStudio
{
    /// <summary>
    /// Class representing the <see cref="IProjectItemInfo"/> for a RFmx unified document based task document.
    /// </summary>
    [ExportEnvoyServiceFactory(typeof(IProjectItemInfo))]
    [ProvidedInterface(typeof(IProjectItemProvideContextMenuItems))]
    [BindsToModelDefinitionType(UnifiedTaskDocumentType.ModelIdentifier)]
    [PartMetadata("RequiredFeatureToggle", "TaskPanels.EnableRFSigAnInInstrumentStudio")]
    public sealed class UnifiedTaskProjectItemInfoFactory : BaseUnifiedTaskProjectItemInfoFactory
    { }
}
