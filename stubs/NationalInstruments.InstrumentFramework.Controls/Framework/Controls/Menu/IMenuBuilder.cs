// Stand-in for the host framework's menu builder.
namespace NationalInstruments.InstrumentFramework.Controls.Menu
{
    using System;

    /// <summary>
    /// Builds a menu from entries and groups.
    /// </summary>
    public interface IMenuBuilder
    {
        /// <summary>
        /// Adds an entry to the current group.
        /// </summary>
        void AddMenu(MenuItemInformation menuItem);

        /// <summary>
        /// Opens a group headed by the entry; disposing the result closes it.
        /// </summary>
        IDisposable AddMenuGroup(MenuItemInformation menuItem);
    }
}
