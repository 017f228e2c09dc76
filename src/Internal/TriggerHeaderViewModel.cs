namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System;
    using System.Windows.Input;

    /// <summary>
    ///  A ViewModel for Trigger Header Control.
    /// </summary>
    internal sealed class TriggerHeaderViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Held to reach the instrument both for the action list and for queuing the force trigger
        /// update.
        /// </summary>
        private readonly IInstrumentViewModel _instrumentViewModel;
        /// <summary>
        /// Null until the view loads; replaced on each load and disposed on each unload.
        /// </summary>
        private IDisposable _disposableActionList;

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerHeaderViewModel" /> class.
        /// </summary>
        /// <param name="instrumentViewModel">The ViewModel for the instrument.</param>
        /// <param name="triggerTypeAttribute">The <see cref="IEnumAttribute{T}"/> instance representing the Trigger Type.</param>
        /// <param name="forceTriggerAttribute">The <see cref="IBooleanAttribute"/> instance representing the Force Trigger.</param>
        public TriggerHeaderViewModel(IInstrumentViewModel instrumentViewModel, IEnumAttribute<long> triggerTypeAttribute, IBooleanAttribute forceTriggerAttribute)
        {
            this._instrumentViewModel = instrumentViewModel;
            this.TriggerTypeViewModelAttribute = triggerTypeAttribute.CreateEnumViewModelAttribute(
                instrumentViewModel.Instrument,
                null,
                string.Empty,
                EnumControlType.ComboBox,
                ViewModelAttributeOptions.InvalidValuesInvisible);
            // The command is enabled only while the force trigger attribute is read-write, so the
            // button greys out when the instrument reports any other access.
            this.ForceTriggerCommand = new RelayCommand(this.CreateForceTriggerButtonClickAction(forceTriggerAttribute), (o) => forceTriggerAttribute.Access == AttributeAccess.ReadWrite);
            this.ForceTriggerActionButtonLabel = forceTriggerAttribute.Label;
        }

        /// <summary>
        /// Gets the <see cref="IEnumViewModelAttribute"/> instance representing the Trigger Type.
        /// </summary>
        public IEnumViewModelAttribute TriggerTypeViewModelAttribute { get; }

        /// <summary>
        /// Gets an <see cref="ICommand"/> instance for the Force Trigger.
        /// </summary>
        public ICommand ForceTriggerCommand { get; }

        /// <summary>
        /// Gets the label for the Force Trigger action button.
        /// </summary>
        public string ForceTriggerActionButtonLabel { get; }

        /// <inheritdoc />
        public void Dispose()
        {
            // Safe to call before any load, since a null list is skipped.
            this._disposableActionList?.Dispose();
        }

        /// <summary>
        /// Creates the disposable view model action list for delegate method binding.
        /// </summary>
        public void CreateDisposableViewModelActionList()
        {
            // Only the trigger type attribute is registered, so its delegate-bound actions are
            // live only between creation here and Dispose.
            this._disposableActionList = this._instrumentViewModel.CreateDisposableViewModelActionList(new IViewModelAttributeActionListProvider[] { this.TriggerTypeViewModelAttribute });
        }

        private Action<object> CreateForceTriggerButtonClickAction(IBooleanAttribute forceTriggerAttribute)
        {
            Action clickAction = () =>
            {
                // Setting the value alone may equal the cached value from a previous press;
                // MarkDirty forces the write to hardware every time.
                forceTriggerAttribute.CurrentValue = true;
                forceTriggerAttribute.MarkDirty();
            };

            // The attribute change runs inside an update action so it is applied with the hardware
            // update while the instrument runs, not directly from the UI thread.
            return o => this._instrumentViewModel.Instrument.UpdateHardwareWithAction(new UpdateAction(clickAction, UpdateBehavior.UpdateWhenRunning));
        }
    }
}
