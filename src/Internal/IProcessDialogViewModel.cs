using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// What a dialog that follows a long-running task shows: its texts, the status image and
    /// background, the state of the task, and the commands to run and to close it.
    /// </summary>
    internal interface IProcessDialogViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the title of the dialog.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets the header, which reports the outcome once the task ends.
        /// </summary>
        string Header { get; }

        /// <summary>
        /// Gets the message, which reports the outcome once the task ends.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Gets or sets the message shown when the task succeeds.
        /// </summary>
        string SuccessMessage { get; set; }

        /// <summary>
        /// Gets or sets the header shown when the task fails.
        /// </summary>
        string FailureHeader { get; set; }

        /// <summary>
        /// Gets the image that shows the progress or the outcome of the task.
        /// </summary>
        FrameworkElement ProcessStatusImage { get; }

        /// <summary>
        /// Gets the background that matches the progress or the outcome of the task.
        /// </summary>
        Brush ProcessStatusBackgroundBrush { get; }

        /// <summary>
        /// Gets whether the task is still in progress or complete.
        /// </summary>
        ProcessDialogState ProcessDialogState { get; }

        /// <summary>
        /// Gets the command that runs the task.
        /// </summary>
        ICommand ProcessCommand { get; }

        /// <summary>
        /// Gets the command that asks for the dialog to close.
        /// </summary>
        ICommand CloseCommand { get; }

        /// <summary>
        /// Gets or sets the handler called when the dialog is asked to close.
        /// </summary>
        EventHandler RequestClose { get; set; }
    }
}
