/*
 * Registers two document types for the RF signal analyzer plug-in, entirely through export
 * attributes. TaskDocumentType is a non-file-backed task document named after the instrument
 * factory. UnifiedTaskDocumentType is a unified task document with its own model identifier and
 * the ".sfp" file extension. Neither class adds behavior beyond its base class. Both carry the
 * same feature-toggle metadata, so each type is offered only when that toggle is on. The private
 * constants below feed the unified type's attribute, and its default soft front panel name matches
 * the name SoftFrontPanel passes to its base constructor.
 */
using NationalInstruments.InstrumentFramework.RFSigAn.SourceModel;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.Core;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel.Envoys;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModelForInstrumentStudio
{
    /// <summary>
    /// Class representing the <see cref="NationalInstruments.Shell.IDocumentType"/> of the unified document based RFmx Instrument for Instrument Studio.
    /// </summary>
    [ExportDocumentType(typeof(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings), InstrumentFactoryForInstrumentStudio.UnlocalizedInstrumentName,
        null, "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_16x16.png", "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_32x32.png", personalityName: "",
        isUserAddable: false, userAddableState: UserAddableState.Visible, hasPropertyPage: true, InstrumentFactoryForInstrumentStudio.RelativeImportance, enableDragFileContainingMultipleObjects: true,
        smallImage: "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_16x16.png",
        largeImage: "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_32x32.png")]
    [PartMetadata("RequiredFeatureToggle", "TaskPanels.EnableRFSigAnInInstrumentStudio")]
    public sealed class TaskDocumentType : BaseNonFileBackedTaskDocumentType
    {
    }

    /// <summary>
    /// Class representing the unified document <see cref="NationalInstruments.Shell.IDocumentType"/> of the RFmx instrument.
    /// </summary>
    [NationalInstruments.Shell.ExportDocumentAndFileType(
        UnifiedTaskDocumentType.ModelIdentifier,
        typeof(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings),
        UnifiedTaskDocumentType.s_NameResourceKey,
        typeof(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings),
        UnifiedTaskDocumentType.s_FileNameResourceKey,
        typeof(NationalInstruments.InstrumentFramework.Document.Resources.Strings),
        nameof(NationalInstruments.InstrumentFramework.Document.Resources.Strings.FileExtensionName),
        UnifiedTaskDocumentType.s_NameResourceKey,
        ".sfp",
        null,
        false,
        "{1}",
        InstrumentFactoryForInstrumentStudio.RelativeImportance,
        "",
        true,
        true,
        "openDocument {0}",
        UnifiedTaskDocumentType.s_SmallImageUri,
        UnifiedTaskDocumentType.s_LargeImageUri,
        "",
        true,
        UserAddableState.Visible,
        true,
        true,
        UnifiedTaskDocumentType.s_SmallImageUri,
        UnifiedTaskDocumentType.s_LargeImageUri,
        false,
        false,
        default(CodeReadiness),
        null,
        default(CodeReadiness),
        true,
        false)]
    [PartMetadata("RequiredFeatureToggle", "TaskPanels.EnableRFSigAnInInstrumentStudio")]
    public sealed class UnifiedTaskDocumentType : BaseUnifiedTaskDocumentType
    {
        /// <summary>
        /// The model identifier key for this document type.
        /// </summary>
        public const string ModelIdentifier = "NationalInstruments.InstrumentFramework.RFSigAn.SourceModel.UnifiedTaskDocumentType";

        /// <summary>
        /// The attribute uses this value twice: once as the resource key for the document name and
        /// once for the file-type name. It must be a const because attribute arguments have to be
        /// compile-time constants.
        /// </summary>
        const string s_NameResourceKey = "RF Signal Analyzer";
        /// <summary>
        /// Using nameof ties the key to the RFSigAnDefaultFileName resource property, so renaming
        /// or removing that resource breaks the build instead of failing a lookup at run time.
        /// </summary>
        const string s_FileNameResourceKey = nameof(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.RFSigAnDefaultFileName);

        /// <summary>
        /// Each image URI is passed twice in the unified type's attribute. TaskDocumentType repeats
        /// the same URIs as literals, so changing a constant here does not change that class.
        /// </summary>
        const string s_SmallImageUri = @"pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_16x16.png";
        const string s_LargeImageUri = @"pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_32x32.png";

        /// <summary>
        /// This value is the same instrument name that SoftFrontPanel passes to its base
        /// constructor. A unified document therefore opens with that panel unless another one is
        /// chosen.
        /// </summary>
        protected override string DefaultSoftFrontPanel { get; } = InstrumentFactoryForInstrumentStudio.UnlocalizedInstrumentName;
    }
}
