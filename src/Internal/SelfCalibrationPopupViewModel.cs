/*
 * Backs the self-calibration confirmation popup. It reads the instrument's self-cal capabilities
 * once at construction and offers the steps-to-omit checkboxes only when the device supports
 * omitting steps. It also formats the warning text with the device's duration message. Continue
 * schedules a self-calibration on the instrument view model and then raises RequestClose; Cancel
 * raises RequestClose alone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class SelfCalibrationPopupViewModel : BaseViewModel
    {
        #region Fields

        InstrumentViewModel instrumentViewModel;
        bool selfCalStepsToOmitSupported;
        SelfCalibrationStepsToOmitViewModel stepsToOmitViewModel;

        #endregion

        #region Events

        public event EventHandler RequestClose;

        #endregion

        #region Constructor

        public SelfCalibrationPopupViewModel(InstrumentViewModel instrumentViewModel)
        {
            this.instrumentViewModel = instrumentViewModel;
            this.selfCalStepsToOmitSupported = this.instrumentViewModel.InstrumentMemento.SelfCalCapabilities.SelfCalStepsToOmitSupported;
            // The steps-to-omit view model is built even when omitting is unsupported, so
            // ContinueCommandHandler can always read its parameters.
            this.stepsToOmitViewModel = new SelfCalibrationStepsToOmitViewModel(this.instrumentViewModel, this.instrumentViewModel.InstrumentMemento.SelfCalStepsToOmitCapabilities);
            ContinueCommand = new RelayCommand(ContinueCommandHandler, o => true);
            CancelCommand = new RelayCommand(OnRequestClose, o => true);
        }

        #endregion Constructor

        #region Properties

        public ICommand ContinueCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public IEnumerable<IViewModelAttribute> StepsToOmitViewModelAttributes
        {
            get
            {
                // Unsupported devices get an empty sequence, so the popup shows no steps section.
                return selfCalStepsToOmitSupported ? stepsToOmitViewModel.StepsToOmitViewModelAttributes : Enumerable.Empty<IViewModelAttribute>();
            }
        }

        public bool StepsToOmitSupported
        {
            get { return selfCalStepsToOmitSupported; }
        }

        public string SelfCalibrateInitialWarningMessage
        {
            get
            {
                return string.Format(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.SelfCalibrateInitialWarningDeviceSpecificMessage,
                                     instrumentViewModel.InstrumentMemento.SelfCalCapabilities.SelfCalDurationMessage);
            }
        }

        #endregion Properties

        #region Methods

        private void ContinueCommandHandler(object param)
        {
            // When omitting is unsupported no checkbox was shown, so every omit flag passed here
            // keeps its initial false; the close request follows the scheduling.
            instrumentViewModel.ScheduleSelfCalibration(this.stepsToOmitViewModel.SelfCalibrationStepsToOmitParameters);
            OnRequestClose(param);
        }

        private void OnRequestClose(object obj)
        {
            RequestClose?.Invoke(this, EventArgs.Empty);
        }

        #endregion Methods
    }
}
