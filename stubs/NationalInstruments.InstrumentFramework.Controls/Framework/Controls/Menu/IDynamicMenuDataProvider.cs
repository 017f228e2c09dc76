// Stand-in for the host framework's dynamic menu provider contract.
namespace NationalInstruments.InstrumentFramework.Controls.Menu
{
    /// <summary>
    /// Marks an object that contributes menu entries built on demand.
    /// </summary>
    public interface IDynamicMenuDataProvider
    {
    }
}
