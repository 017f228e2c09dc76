using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;


/// <summary>
/// Namespace for Source Model integration of the RFmx Instrument instrument plug-in for the Unified Task Document workflow in Instrument Studio
/// </summary>
namespace NationalInstruments.InstrumentFramework.RFSigAn.SourceModelForInstrumentStudio
{
    /// <summary>
    /// Class representing the Soft Front Panel integration of the RFmx Instrument task document
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(NationalInstruments.SoftFrontPanel.Design.ISoftFrontPanel))]
    [System.ComponentModel.Composition.PartMetadata("RequiredFeatureToggle", "TaskPanels.EnableRFSigAnInInstrumentStudio")]
    public sealed class SoftFrontPanel : BaseSoftFrontPanel
    {
        /// <summary>
        /// Class representing the SoftFrontPanel for the default personality in the spectral type of Unified Task Document
        /// </summary>
        public SoftFrontPanel() : base(InstrumentFactoryForInstrumentStudio.UnlocalizedInstrumentName)
        {
        }
    }
}
