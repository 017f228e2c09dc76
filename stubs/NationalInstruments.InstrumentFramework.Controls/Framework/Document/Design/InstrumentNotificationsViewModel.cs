// Stand-in for the host framework's notifications view model.
namespace NationalInstruments.InstrumentFramework.Document.Design
{
    /// <summary>
    /// Shows the notifications of an instrument, or a default description when there are none.
    /// </summary>
    public class InstrumentNotificationsViewModel : BaseViewModel, IInstrumentNotificationsViewModel
    {
        private readonly IInstrumentViewModel _instrumentViewModel;
        private string _defaultDescription = string.Empty;

        /// <summary>
        /// Initializes a new instance for the instrument view model.
        /// </summary>
        public InstrumentNotificationsViewModel(IInstrumentViewModel instrumentViewModel)
        {
            this._instrumentViewModel = instrumentViewModel;
        }

        /// <summary>
        /// Gets the description of the newest notification, or the default description.
        /// </summary>
        public string Description
        {
            get
            {
                var description = this._instrumentViewModel.Instrument.NotificationCollection.NotificationDescription;
                return string.IsNullOrEmpty(description) ? this._defaultDescription : description;
            }
        }

        /// <inheritdoc />
        public void ClearAll()
        {
            this._instrumentViewModel.Instrument.NotificationCollection.Clear();
            this.NotifyPropertyChanged(nameof(this.Description));
        }

        /// <inheritdoc />
        public void UpdateDefaultDescription(string defaultDescription)
        {
            this._defaultDescription = defaultDescription;
            this.NotifyPropertyChanged(nameof(this.Description));
        }
    }
}
