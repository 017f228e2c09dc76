// Stand-in for the host framework's base of soft front panel plug-in descriptions.
namespace NationalInstruments.InstrumentFramework.Document.SourceModel
{
    using NationalInstruments.SoftFrontPanel.Design;

    /// <summary>
    /// Names the instrument a soft front panel plug-in belongs to.
    /// </summary>
    public abstract class BaseSoftFrontPanel : ISoftFrontPanel
    {
        /// <summary>
        /// Initializes a new instance for the instrument.
        /// </summary>
        protected BaseSoftFrontPanel(string instrumentName)
        {
            this.InstrumentName = instrumentName;
        }

        /// <summary>
        /// Gets the unlocalized name of the instrument.
        /// </summary>
        public string InstrumentName { get; }
    }
}
