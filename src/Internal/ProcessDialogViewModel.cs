/*
 * Drives a progress dialog for a piece of background work. Construction sets up the in-progress
 * look: a rotating waiting control, the default background brush, and the header and message from
 * resources. As an IWorkObserver it is told how the work ended. Completion and failure switch the
 * state to Complete and swap in a result header, message, bitmap and brush, while cancellation
 * only changes the state. Every bound property raises a change notification on set, and the close
 * command hands off to whatever RequestClose delegate the owner assigned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class ProcessDialogViewModel : BaseViewModel, IWorkObserver, IProcessDialogViewModel
    {
        private ICommand processCommand;
        private ICommand closeCommand;
        private string message;
        private string title;
        private string header;
        private FrameworkElement processStatusImage;
        private Brush processStatusBackgroundBrush;
        private ProcessDialogState processDialogState;

        /// <summary>
        /// One Image is reused for every result, so a later result replaces its Source rather than
        /// creating a new element.
        /// </summary>
        private readonly Image image = new Image();

        public ProcessDialogViewModel()
        {
            // CloseCommand only forwards to RequestClose, so the dialog closes only if a handler
            // has been assigned.
            CloseCommand = new RelayCommand(OnRequestClose);

            ProcessCommand = new RelayCommand(
                o =>
                {
                    // Nothing to do right now
                }
            );

            // The same resource size is used for both height and width, so the spinner is square.
            var imageHeight = (double)InstrumentPanelsResources.Instance["ProcessDialogInProgressImageSize"];
            ProcessStatusImage = new WaitingImageControl
            {
                Height = imageHeight,
                Width = imageHeight,
                SpinningImageState = SpinningImageState.Rotating,
                IsDarkBackground = true
            };
            ProcessStatusBackgroundBrush = (Brush)InstrumentPanelsResources.Instance["ProcessDialogDefaultBackgroundBrush"];

            Title = string.Empty;
            Header = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.ProcessDialogHeader;
            Message = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.ProcessDialogMessage;
            // SuccessMessage and FailureHeader are plain auto properties, so changing them raises
            // no notification; they are read only when a result arrives.
            SuccessMessage = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.ProcessDialogSuccessMessage;
            FailureHeader = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.ProcessDialogFailureHeader;

            // State is set last, after every in-progress property has been filled.
            ProcessDialogState = ProcessDialogState.InProgress;
        }

        public ICommand CloseCommand
        {
            get
            {
                return this.closeCommand;
            }

            set
            {
                this.closeCommand = value;
                this.NotifyPropertyChanged("CloseCommand");
            }
        }

        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                this.message = value;
                this.NotifyPropertyChanged("Message");
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                this.title = value;
                this.NotifyPropertyChanged("Title");
            }
        }

        public string Header
        {
            get { return this.header; }
            set
            {
                this.header = value;
                this.NotifyPropertyChanged("Header");
            }
        }

        public FrameworkElement ProcessStatusImage
        {
            get
            {
                return this.processStatusImage;
            }

            set
            {
                this.processStatusImage = value;
                this.NotifyPropertyChanged("ProcessStatusImage");
            }
        }

        public Brush ProcessStatusBackgroundBrush
        {
            get
            {
                return this.processStatusBackgroundBrush;
            }

            set
            {
                this.processStatusBackgroundBrush = value;
                this.NotifyPropertyChanged("ProcessStatusBackgroundBrush");
            }
        }

        public ProcessDialogState ProcessDialogState
        {
            get
            {
                return this.processDialogState;
            }

            set
            {
                this.processDialogState = value;
                this.NotifyPropertyChanged("ProcessDialogState");
            }
        }

        public ICommand ProcessCommand
        {
            get
            {
                return this.processCommand;
            }

            set
            {
                this.processCommand = value;
                this.NotifyPropertyChanged("ProcessCommand");
            }
        }

        public string SuccessMessage { get; set; }

        public string FailureHeader { get; set; }

        /// <summary>
        /// RequestClose is a delegate property rather than an event, so assigning it replaces any
        /// previous handler.
        /// </summary>
        public EventHandler RequestClose { get; set; }

        /// <summary>
        /// Cancellation only marks the dialog Complete; the header, message and spinner stay as
        /// they were while in progress.
        /// </summary>
        public void OnWorkCanceled()
        {
            ProcessDialogState = ProcessDialogState.Complete;
        }

        public void OnWorkComplete()
        {
            // State changes to Complete before the result content is set, so listeners to
            // ProcessDialogState see that change first.
            ProcessDialogState = ProcessDialogState.Complete;

            SetResults(Strings.Success, SuccessMessage, Images.ProcessDialogSuccess,
                       (Brush)InstrumentPanelsResources.Instance["ProcessDialogSuccessBackgroundBrush"]);
        }

        public void OnWorkException(AggregateException exception)
        {
            ProcessDialogState = ProcessDialogState.Complete;

            // Flatten unwraps nested AggregateExceptions and only the first inner exception's
            // message is shown; an aggregate holding an aggregate of two errors shows the first of
            // those two.
            SetResults(FailureHeader, exception.Flatten().InnerExceptions.First().Message, Images.ProcessDialogWarning,
                       (Brush)InstrumentPanelsResources.Instance["ProcessDialogWarningBackgroundBrush"]);
        }

        private void OnRequestClose(object obj)
        {
            // With no handler assigned, the null-conditional call does nothing.
            RequestClose?.Invoke(this, EventArgs.Empty);
        }

        private void SetResults(string header, string message, System.Windows.Media.Imaging.BitmapImage resultImage, Brush backgroundColor)
        {
            Header = header;
            Message = message;
            // The bitmap goes into the shared Image, which then replaces the waiting control as
            // ProcessStatusImage.
            image.Source = resultImage;

            ProcessStatusImage = image;
            ProcessStatusBackgroundBrush = backgroundColor;
        }
    }
}
