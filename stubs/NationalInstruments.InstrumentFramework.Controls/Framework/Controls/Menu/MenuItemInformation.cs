// Stand-in for the host framework's description of one menu entry.
namespace NationalInstruments.InstrumentFramework.Controls.Menu
{
    using System.Windows.Input;

    /// <summary>
    /// One menu entry: header, command and position.
    /// </summary>
    public sealed class MenuItemInformation
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public MenuItemInformation(ICommand command, string header, double weight, object commandParameter)
        {
            this.Command = command;
            this.Header = header;
            this.Weight = weight;
            this.CommandParameter = commandParameter;
        }

        /// <summary>
        /// Gets the command run by the entry; null for a group header.
        /// </summary>
        public ICommand Command { get; }

        /// <summary>
        /// Gets the text shown.
        /// </summary>
        public string Header { get; }

        /// <summary>
        /// Gets the position among the entries; lower comes first.
        /// </summary>
        public double Weight { get; }

        /// <summary>
        /// Gets the parameter passed to the command.
        /// </summary>
        public object CommandParameter { get; }
    }
}
