/*
 * Registers, through its export attributes, a project-item info factory that is bound to the
 * RFSigAn model definition and provides context menu items; all of its behaviour comes from
 * BaseTaskProjectItemInfoFactory.
 */
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.ProjectExplorer;
using NationalInstruments.SourceModel.Envoys;

namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModel
{
    [ExportEnvoyServiceFactory(typeof(IProjectItemInfo))]
    [ProvidedInterface(typeof(IProjectItemProvideContextMenuItems))]
    [BindsToModelDefinitionType("NationalInstruments.InstrumentFramework.RFSigAn")]
    public sealed class TaskProjectItemInfoFactory : BaseTaskProjectItemInfoFactory
    {
        /// <summary>
        /// Instantiates a new TaskProjectItemInfoFactory
        /// </summary>
        public TaskProjectItemInfoFactory()
        {
        }
    }
}
