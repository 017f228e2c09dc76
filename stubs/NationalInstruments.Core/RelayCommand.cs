// Stand-in for the host's relay command: an ICommand that runs a delegate.
using System;
using System.Windows.Input;

namespace NationalInstruments
{
    /// <summary>
    /// A command that runs the delegate it was given and asks an optional predicate whether it can run.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// Creates a command that can always run.
        /// </summary>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a command that can run when <paramref name="canExecute"/> returns true.
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this._execute = execute;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// Raised when the answer of <see cref="CanExecute"/> may have changed; follows the WPF command manager.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// Returns the predicate's answer, or true when there is none.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return this._canExecute == null || this._canExecute(parameter);
        }

        /// <summary>
        /// Runs the command's delegate.
        /// </summary>
        public void Execute(object parameter)
        {
            this._execute(parameter);
        }
    }
}
