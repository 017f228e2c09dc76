// Stand-in for the host's soft front panel contract, under which a plug-in exports its panel.
namespace NationalInstruments.SoftFrontPanel.Design
{
    /// <summary>
    /// A soft front panel that the host can show for a document.
    /// </summary>
    public interface ISoftFrontPanel
    {
    }
}
