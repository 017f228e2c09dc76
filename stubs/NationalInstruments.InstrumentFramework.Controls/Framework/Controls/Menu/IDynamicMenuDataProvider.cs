// Stand-in for the host framework's dynamic menu provider contract.
namespace NationalInstruments.InstrumentFramework.Controls.Menu
{
    /// <summary>
    /// Marks an object that contributes menu entries built on demand.
    /// </summary>
    public interface IDynamicMenuDataProvider
    {
        /// <summary>
        /// Adds the entries of a device's menu, after those at <paramref name="previousWeight"/>.
        /// </summary>
        void AddDeviceMenus(IDeviceInformation deviceInformation, IMenuBuilder builder, double previousWeight);
    }
}
