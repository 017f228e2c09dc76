// Stand-in for the host framework's menu entry factory.
namespace NationalInstruments.InstrumentFramework.Controls.Menu
{
    using System.Windows.Input;

    /// <summary>
    /// Creates menu entries.
    /// </summary>
    public static class MenuItemFactory
    {
        /// <summary>
        /// Creates an entry that heads a group.
        /// </summary>
        public static MenuItemInformation CreateMenuItem(string header, double weight)
        {
            return new MenuItemInformation(null, header, weight, null);
        }

        /// <summary>
        /// Creates an entry that runs a command.
        /// </summary>
        public static MenuItemInformation CreateMenuItem(ICommand command, string header, double weight, object commandParameter)
        {
            return new MenuItemInformation(command, header, weight, commandParameter);
        }
    }
}
