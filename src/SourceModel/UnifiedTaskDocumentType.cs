/*
 * Registers the unified RF Signal Analyzer document type through the ExportDocumentAndFileType
 * attribute, which takes its identifier, resource keys and icons from the constants declared in
 * this class and lists ".sfp" among its arguments. Besides these constants, the class only
 * overrides the default soft front panel name.
 */
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel.Envoys;

namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModel
{
    /// <summary>
    /// This class defines the document type used by
    /// the Unified RF Signal Analyzer.
    /// </summary>
    [ExportDocumentAndFileType(
        ModelIdentifier,
        typeof(Strings),
        NameResourceKey,
        typeof(Strings),
        FileNameResourceKey,
        typeof(Document.Resources.Strings),
        "FileExtensionName",
        "RF Signal Analyzer",
        ".sfp",
        null,
        false,
        "{1}",
        InstrumentFactory.RelativeImportance,
        "",
        true,
        true,
        "openDocument {0}",
        SmallImageUri,
        LargeImageUri,
        "",
        true,
        default(UserAddableState),
        true,
        true,
        SmallImageUri,
        LargeImageUri,
        false,
        false,
        default(CodeReadiness),
        null,
        default(CodeReadiness),
        true,
        false)]
    public sealed class UnifiedTaskDocumentType : BaseUnifiedTaskDocumentType
    {
        /// <summary>
        /// Public because UnifiedTaskInitializeEnvoyFactory and UnifiedTaskProjectItemInfoFactory
        /// pass it to BindsToModelDefinitionType, so changing this string changes which model
        /// definition those factories attach to.
        /// </summary>
        public const string ModelIdentifier = "NationalInstruments.InstrumentFramework.RFSigAn.SourceModel.UnifiedTaskDocumentType";

        /// <summary>
        /// Each key is passed to the attribute right after typeof(Strings), so it names an entry in
        /// that resource type rather than being display text itself.
        /// </summary>
        private const string NameResourceKey = "RF Signal Analyzer";
        private const string FileNameResourceKey = "RFSigAnDefaultFileName";

        #region DefaultSoftFrontPanel

        /// <summary>
        /// The SFP that is displayed when the SMM environment is switched to
        /// Developer mode.
        /// </summary>
        protected override string DefaultSoftFrontPanel { get; } = "NationalInstruments.InstrumentFramework.RFSigAn";

        #endregion DefaultSoftFrontPanel

        #region DocumentIcon

        /// <summary>
        /// Each URI is passed twice in the attribute, and TaskDocumentType repeats the same
        /// literals, so a new icon path must be changed in both files.
        /// </summary>
        private const string SmallImageUri = "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_16x16.png";
        private const string LargeImageUri = "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_32x32.png";

        #endregion DocumentIcon
    }
}
