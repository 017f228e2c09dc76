// Stand-in for the host framework's separator between tier-two list entries.
namespace NationalInstruments.InstrumentFramework.RF
{
    /// <summary>
    /// A line between tier-two list entries.
    /// </summary>
    public sealed class InstrumentPanelsTierTwoSeparator : IInstrumentPanelsTierTwoListItem
    {
    }
}
