// Stand-in for the host framework's entry of a tier-two settings list.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// One entry of a tier-two settings list.
    /// </summary>
    public interface IInstrumentPanelsTierTwoListItem
    {
    }
}
