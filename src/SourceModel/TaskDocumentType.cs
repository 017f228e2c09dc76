using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel.Envoys;

namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModel
{
    /// <summary>
    /// This class defines the document or virtual instrument used by
    /// the RF Signal Analyzer.
    /// </summary>
    [ExportDocumentType(typeof(Strings), "NationalInstruments.InstrumentFramework.RFSigAn",
        null,
        "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_16x16.png",
        "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_32x32.png",
        "",
        false,
        default(UserAddableState),
        true,
        InstrumentFactory.RelativeImportance,
        true,
        "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_16x16.png",
        "pack://application:,,,/NationalInstruments.InstrumentFramework.RFSigAn.Plugin;component/resources/images/RFSigAn_32x32.png",
        false,
        default(CodeReadiness),
        null,
        false,
        default(CodeReadiness))]
    public sealed class TaskDocumentType : BaseNonFileBackedTaskDocumentType
    {
    }
}
