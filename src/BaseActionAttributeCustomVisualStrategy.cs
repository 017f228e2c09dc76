namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using NationalInstruments.InstrumentFramework;
    using NationalInstruments.InstrumentFramework.Controls;
    using NationalInstruments.InstrumentFramework.Document;
    using NationalInstruments.InstrumentFramework.Document.Design;
    using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Base strategy that defines the custom visual for action attributes.
    /// </summary>
    public abstract class BaseActionAttributeCustomVisualStrategy : BaseCustomVisualStrategy
    {
        /// <summary>
        /// These resources are read once per type; a missing key or a wrong type fails when the
        /// type is first used.
        /// </summary>
        static readonly Style _controlLabelStyle = (Style)InstrumentPanelsResources.Instance["SettingsPanelControlLabelStyle"];
        static readonly GridLength _tierTwoRowHeight = (GridLength)InstrumentPanelsResources.Instance["TierTwoRowHeight"];
        static readonly double _shellButtonControlHeight = (double)InstrumentPanelsResources.Instance["ControlHeight"];

        /// <summary>
        /// Adds an empty <see cref="TextBlock "/> instance with control label to the custom visual.
        /// Use this method to add an empty text block of a consistent height for alignment purposes
        /// in a UI layout where this custom visual is next to other controls that are logically
        /// in the same group and need to be vertically aligned, but don't require another label.
        /// </summary>
        /// <param name="customVisual">Action attribute custom visual.</param>
        /// <returns>Custom visual with the label.</returns>
        public override FrameworkElement AlignCustomVisual(FrameworkElement customVisual)
        {
            // The empty label, styled like other control labels, takes the same vertical space as
            // a real label, so the button lines up with labeled controls beside it.
            TextBlock emptyTextBlock = new TextBlock() { Text = string.Empty, Style = _controlLabelStyle };
            StackPanel customVisualOuterContainerPanel = new StackPanel();
            customVisualOuterContainerPanel.Children.Add(emptyTextBlock);
            customVisualOuterContainerPanel.Children.Add(customVisual);
            return base.AlignCustomVisual(customVisualOuterContainerPanel);
        }

        /// <summary>
        /// Generates a button control for the given instrument and view model attribute,
        /// and calls the provided visual alignment action to set it on the UI layout tree.
        /// </summary>
        /// <param name="addCustomVisualAction">
        /// Alignment action that takes the generated button control and adds it to the UI layout tree.
        /// The second parameter is the height of the control (used for UI layout purposes).
        /// </param>
        /// <param name="instrumentViewModel">Instrument view model.</param>
        /// <param name="actionViewModelAttribute">Action view model attribute.</param>
        /// <param name="clickAction">Action to be invoked when the button is clicked.</param>
        protected static void InitializeCustomVisualForActionViewModelAttribute(
            Action<FrameworkElement, GridLength> addCustomVisualAction,
            IInstrumentViewModel instrumentViewModel,
            IViewModelAttribute actionViewModelAttribute,
            Action<object> clickAction)
        {
            // Create the button.
            var actionButton = GetActionButtonCreator(actionViewModelAttribute.Name, clickAction).Invoke(instrumentViewModel);

            // Enable help.
            InstrumentPanelsViewContentConverter.SetDataContextAndCommonBindings(actionViewModelAttribute, actionButton, "DisplayString");

            // Add it to the UI layout tree.
            addCustomVisualAction.Invoke(actionButton, _tierTwoRowHeight);

            // Create and dispose of action list as necessary.
            IDisposable actionList = null;
            // The action list lives only while the button is loaded; a button that is reloaded
            // gets a new list each time.
            actionButton.Loaded += (sender, args) =>
            {
                actionList = instrumentViewModel.CreateDisposableViewModelActionList(actionViewModelAttribute);
            };

            actionButton.Unloaded += (sender, args) =>
            {
                // Unloaded can fire without a matching Loaded, so the null-conditional call guards
                // against a list that was never created; clearing the field prevents a second
                // dispose.
                actionList?.Dispose();
                actionList = null;
            };
        }

        /// <summary>
        /// Update hardware operation to apply all updates in the session model and then run the
        /// supplied action immediately the session is guaranteed to be refreshed and resumed.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="instrument"></param>
        protected void ExecuteThenResumeAction(System.Action action, IInstrument instrument)
        {
            var updateAction = new UpdateAction(action, UpdateBehavior.ApplyAllUpdatesInModelToHwAndResume);
            instrument.UpdateHardwareWithAction(updateAction);
        }

        /// <summary>
        /// Update hardware operation to apply all updates in the session model and then run the
        /// supplied action immediately.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="instrument"></param>
        protected void ExecuteImmediatelyAction(System.Action action, IInstrument instrument)
        {
            var updateAction = new UpdateAction(action, UpdateBehavior.ApplyAllUpdatesInModelToHw);
            instrument.UpdateHardwareWithAction(updateAction);
        }

        /// <summary>
        /// Update hardware operation to apply all updates in the session model and then run the
        /// supplied action immediately. If the session going into the IObservable updated with all 
        /// active update events, then start single run.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="instrument"></param>
        protected void RunOnceAction(System.Action action, IInstrument instrument)
        {
            // If the instrument can start directly, the action runs at once and a single run
            // begins without queueing a hardware update.
            if (instrument.CanStartInstrument)
            {
                action();
                ((Internal.IInstrumentMemento)instrument.Memento).RunMode.CurrentValue = RunMode.WaitingOnSingle;
                instrument.StartInstrument();
                return;
            }

            // Otherwise the same two steps are queued and run after the model updates are applied,
            // then the session resumes.
            var updateAction = new UpdateAction(() =>
            {
                action();
                ((Internal.IInstrumentMemento)instrument.Memento).RunMode.CurrentValue = RunMode.WaitingOnSingle;
            }, UpdateBehavior.ApplyAllUpdatesInModelToHwAndResume);
            instrument.UpdateHardwareWithAction(updateAction);
        }

        /// <summary>
        /// Update hardware operation to apply all updates in the session model and then run the
        /// supplied action immediately the session is guaranteed to be refreshed and stopped.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="instrument"></param>
        protected void UpdateThenStopAction(System.Action action, IInstrument instrument)
        {
            var updateAction = new UpdateAction(action, UpdateBehavior.ApplyAllUpdatesInModelToHwAndStop);
            instrument.UpdateHardwareWithAction(updateAction);
        }

        private static Func<IInstrumentViewModel, NationalInstruments.Controls.Shell.ShellButton> GetActionButtonCreator(string buttonContent, Action<object> clickAction)
        {
            return (IInstrumentViewModel instrumentViewModel) =>
            {
                // instrumentViewModel will capture a reference to IInstrumentViewModel.
                var actionCommand = new RelayCommand(clickAction, o => instrumentViewModel.InstrumentControlsEnabled);

                return new NationalInstruments.Controls.Shell.ShellButton()
                {
                    Content = buttonContent,
                    Height = _shellButtonControlHeight,
                    Command = actionCommand
                };
            };
        }
    }
}
