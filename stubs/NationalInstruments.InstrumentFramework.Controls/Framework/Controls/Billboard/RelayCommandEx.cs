// Stand-in for the host framework's delegate command with a label.
namespace NationalInstruments.InstrumentFramework.Controls.Billboard
{
    using System;

    /// <summary>
    /// A command that runs delegates and carries a label.
    /// </summary>
    public sealed class RelayCommandEx : ICommandEx
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        /// <summary>
        /// Initializes a command that can always run.
        /// </summary>
        public RelayCommandEx(Action<object> execute)
            : this(execute, parameter => true)
        {
        }

        /// <summary>
        /// Initializes a command that runs when <paramref name="canExecute"/> allows it.
        /// </summary>
        public RelayCommandEx(Action<object> execute, Func<object, bool> canExecute)
        {
            this._execute = execute;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// Raised when <see cref="CanExecute"/> may give another answer.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Gets the label shown for the command.
        /// </summary>
        public string LabelTitle { get; init; }

        /// <inheritdoc />
        public bool CanExecute(object parameter)
        {
            return this._canExecute(parameter);
        }

        /// <inheritdoc />
        public void Execute(object parameter)
        {
            this._execute(parameter);
        }
    }
}
