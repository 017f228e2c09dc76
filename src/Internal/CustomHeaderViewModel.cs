namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model of the custom section of the panel header. It shows whether the instrument is
    /// running, waiting on a single acquisition or stopped.
    /// </summary>
    internal sealed class CustomHeaderViewModel : BaseInstrumentHeaderViewModel
    {
        private readonly RunningStateViewModel _runningStateViewModel;

        /// <summary>
        /// The running state is followed through its own view model, which registers with the
        /// instrument view model and is released when that view model is finalized.
        /// </summary>
        public CustomHeaderViewModel(IInstrumentViewModelInternal instrumentViewModel) : base(instrumentViewModel)
        {
            _runningStateViewModel = new RunningStateViewModel(instrumentViewModel);
            _runningStateViewModel.PropertyChanged += (sender, args) => NotifyPropertyChanged(nameof(RunningState));
        }

        /// <summary>
        /// Gets the running state of the instrument.
        /// </summary>
        public RunningState RunningState => _runningStateViewModel.RunningState;
    }
}
