using NationalInstruments.InstrumentFramework.Document.SourceModel;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModel
{
    /// <summary>
    /// This class is used to identify the Soft Front Panel SMM plugin that
    /// is associated with this soft front panel plugin.
    /// </summary>
    [Export(typeof(NationalInstruments.SoftFrontPanel.Design.ISoftFrontPanel))]
    public sealed class SoftFrontPanel : BaseSoftFrontPanel
    {
        /// <summary>
        /// Creates an instance of the <see cref="SoftFrontPanel"/> class.
        /// </summary>
        public SoftFrontPanel()
            : base("NationalInstruments.InstrumentFramework.RFSigAn")
        {
        }
    }
}
