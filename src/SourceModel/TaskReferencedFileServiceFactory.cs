using NationalInstruments.SourceModel.Envoys;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModel
{
    /// <summary>
    /// Class representing the service for RFmx task document model
    /// </summary>
    [ExportEnvoyServiceFactory(typeof(IReferencedFileService))]
    [BindsToModelDefinitionType(InstrumentFactory.UnlocalizedInstrumentName)]
    [NationalInstruments.Core.Weight(0.75)]
    [PartMetadata("ExportIdentifier", "{3170249E-B18B-4F31-9809-46A18E56C8F0}")]
    public sealed class TaskReferencedFileServiceFactory : EnvoyServiceFactory
    {
        /// <summary>
        /// Creates the service for this <see cref="TaskDocument"/>.
        /// </summary>
        /// <returns>The referenced file service instance.</returns>
        protected override EnvoyService CreateService()
            => new TaskReferencedFileService();

        /// <summary>
        /// Class representing the referenced file service for RFmx instrument
        /// </summary>
        public class TaskReferencedFileService : SourceFileReferencedFileService
        {
            /// <summary>
            /// Whether this <see cref="TaskDocument"/> is dirty and needs to be saved.
            /// </summary>
            public override bool IsDirty { get => false; set { } }

            /// <summary>
            /// Whether this <see cref="TaskDocument"/> is persistent (all referenced files are saved when
            /// the model document is saved).
            /// </summary>
            public override bool Persistent => false;
        }
    }
}
