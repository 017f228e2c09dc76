// Stand-in for the host framework's context menu provider contract.
namespace NationalInstruments.InstrumentFramework.Controls.Menu
{
    /// <summary>
    /// Marks an object that contributes context menu entries.
    /// </summary>
    public interface IContextMenuDataProvider
    {
    }
}
