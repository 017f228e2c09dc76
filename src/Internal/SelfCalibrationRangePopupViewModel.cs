/*
 * Backs the popup that runs self-calibration over a chosen frequency and reference-level range.
 * Construction builds four unbounded numeric attributes, turns them into view-model attributes for
 * the instrument and places them in one group under the range header. It also prepares a
 * steps-to-omit view model, which is shown only when the device supports omitting steps during a
 * range calibration. Continue reads the four current values and the omit flags, schedules a range
 * self-calibration on the instrument view model and raises RequestClose; Cancel only raises
 * RequestClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class SelfCalibrationRangePopupViewModel : BaseViewModel
    {
        #region Fields

        InstrumentViewModel instrumentViewModel;
        /// <summary>
        /// The four attribute fields hold the live values; ContinueCommandHandler reads their
        /// CurrentValue when the user continues.
        /// </summary>
        IDoubleAttribute minimumFrequencyAttribute;
        IDoubleAttribute maximumFrequencyAttribute;
        IDoubleAttribute minimumReferenceLevelAttribute;
        IDoubleAttribute maximumReferenceLevelAttribute;
        /// <summary>
        /// The single range group, wrapped as a sequence; built once and returned unchanged by the
        /// property.
        /// </summary>
        IEnumerable<IViewModelAttribute> selfCalRangeViewModelAttributes;
        bool selfCalRangeStepsToOmitSupported;
        SelfCalibrationStepsToOmitViewModel stepsToOmitViewModel;

        #endregion

        #region Events

        public event EventHandler RequestClose;

        #endregion

        #region Constructor

        public SelfCalibrationRangePopupViewModel(InstrumentViewModel instrumentViewModel)
        {
            this.instrumentViewModel = instrumentViewModel;
            ContinueCommand = new RelayCommand(ContinueCommandHandler, o => true);
            CancelCommand = new RelayCommand(OnRequestClose, o => true);
            // Uses the range-specific capability flag, which can differ from the flag the plain
            // self-calibration popup reads.
            this.selfCalRangeStepsToOmitSupported = this.instrumentViewModel.InstrumentMemento.SelfCalCapabilities.SelfCalRangeStepsToOmitSupported;
            this.stepsToOmitViewModel = new SelfCalibrationStepsToOmitViewModel(this.instrumentViewModel, this.instrumentViewModel.InstrumentMemento.SelfCalStepsToOmitCapabilities);

            // Defaults span the widest range: minimum frequency 0 Hz, maximum frequency positive
            // infinity, and reference levels from negative to positive infinity.
            minimumFrequencyAttribute = CreateMinimumFrequencyAttribute();
            maximumFrequencyAttribute = CreateMaximumFrequencyAttribute();
            minimumReferenceLevelAttribute = CreateMinimumReferenceLevelAttribute();
            maximumReferenceLevelAttribute = CreateMaximumReferenceLevelAttribute();

            var results = new List<IViewModelAttribute>();

            // The group's children are the four controls in order: minimum and maximum frequency,
            // then minimum and maximum reference level.
            IGroupViewModelAttribute range = ViewModelAttributeFactory.CreateGroupViewModelAttribute(Strings.RangeHeader, false, false, null, new HelpSource());
            
            results.Add(minimumFrequencyAttribute.CreateViewModelAttribute(this.instrumentViewModel.Instrument, null));
            results.Add(maximumFrequencyAttribute.CreateViewModelAttribute(this.instrumentViewModel.Instrument, null));
            results.Add(minimumReferenceLevelAttribute.CreateViewModelAttribute(this.instrumentViewModel.Instrument, null));
            results.Add(maximumReferenceLevelAttribute.CreateViewModelAttribute(this.instrumentViewModel.Instrument, null));

            range.Children = results;
            this.selfCalRangeViewModelAttributes = range.ToEnumerable();
        }

        #endregion Constructor

        #region Properties

        public ICommand ContinueCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public IEnumerable<IViewModelAttribute> SelfCalRangeViewModelAttributes
        {
            get
            {
                return selfCalRangeViewModelAttributes;
            }
        }

        public IEnumerable<IViewModelAttribute> StepsToOmitViewModelAttributes
        {
            get
            {
                // Empty when range omission is unsupported; the view appends this after the range
                // group, so nothing extra appears.
                return selfCalRangeStepsToOmitSupported ? stepsToOmitViewModel.StepsToOmitViewModelAttributes : Enumerable.Empty<IViewModelAttribute>();
            }
        }

        public bool StepsToOmitSupported
        {
            get { return selfCalRangeStepsToOmitSupported; }
        }

        public string SelfCalibrateRangeInitialWarningMessage
        {
            get
            {
                // The device's duration message is inserted into the resource format string.
                return string.Format(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.SelfCalibrateRangeInitialWarningDeviceSpecificMessage,
                                     instrumentViewModel.InstrumentMemento.SelfCalCapabilities.SelfCalDurationMessage);
            }
        }

        #endregion Properties

        #region Methods

        private void ContinueCommandHandler(object param)
        {
            // Values are passed on as the user left them, so untouched ones carry 0 Hz, an
            // infinite maximum frequency and infinite reference levels.
            var selfCalibrationRangeParameters = new SelfCalibrationRangeParameters(minimumFrequencyAttribute.CurrentValue,
                                                                                    maximumFrequencyAttribute.CurrentValue,
                                                                                    minimumReferenceLevelAttribute.CurrentValue,
                                                                                    maximumReferenceLevelAttribute.CurrentValue);
            // Omit flags are read even when that section was hidden, in which case all of them
            // stay false; scheduling happens before the close request.
            instrumentViewModel.ScheduleSelfCalibrationRange(selfCalibrationRangeParameters, this.stepsToOmitViewModel.SelfCalibrationStepsToOmitParameters);
            OnRequestClose(param);
        }

        private void OnRequestClose(object obj)
        {
            RequestClose?.Invoke(this, EventArgs.Empty);
        }

        private IDoubleAttribute CreateMinimumFrequencyAttribute()
        {
            // Limits from negative to positive infinity leave the value unbounded; the frequency
            // is shown in hertz with 10 significant digits in engineering notation.
            var minimumfrequencyAttribute = AttributeFactory.CreateDoubleAttribute(
                     AttributeAccessBehavior.MonitorModeReadOnly,
                     UpdateBehavior.UML2,
                     new HelpSource(),
                     double.NegativeInfinity,
                     double.PositiveInfinity,
                     0.00,
                     NumericValueFormatterFactory.CreateDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Hertz),
                                                                             DoubleFormattingMode.SignificantDigits, 10, MetricValueFormat.EngineeringNotation, -1, false)
                     );
            // Labels are fixed English text rather than resource strings.
            minimumfrequencyAttribute.Label = "Minimum Frequency";
            return minimumfrequencyAttribute;
        }

        private IDoubleAttribute CreateMaximumFrequencyAttribute()
        {
            // Same setup as the minimum, but the default is positive infinity.
            var maximumfrequencyAttribute = AttributeFactory.CreateDoubleAttribute(
                     AttributeAccessBehavior.MonitorModeReadOnly,
                     UpdateBehavior.UML2,
                     new HelpSource(),
                     double.NegativeInfinity,
                     double.PositiveInfinity,
                     double.PositiveInfinity,
                     NumericValueFormatterFactory.CreateDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Hertz),
                                                                             DoubleFormattingMode.SignificantDigits, 10, MetricValueFormat.EngineeringNotation, -1, false)
                     );
            maximumfrequencyAttribute.Label = "Maximum Frequency";
            return maximumfrequencyAttribute;
        }

        private IDoubleAttribute CreateMinimumReferenceLevelAttribute()
        {
            // Reference levels use dBm with two decimal places and no metric prefix; this default
            // is negative infinity.
            var minimumreferencelevelAttribute = AttributeFactory.CreateDoubleAttribute(
                     AttributeAccessBehavior.MonitorModeReadOnly,
                     UpdateBehavior.UML2,
                     new HelpSource(),
                     double.NegativeInfinity,
                     double.PositiveInfinity,
                     double.NegativeInfinity,
                     NumericValueFormatterFactory.CreateDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.DecibelMilliwatts),
                                                                             DoubleFormattingMode.DecimalPlaces, 2, MetricValueFormat.None, -1, false)
                     );
            minimumreferencelevelAttribute.Label = "Minimum Reference Level";
            return minimumreferencelevelAttribute;
        }

        private IDoubleAttribute CreateMaximumReferenceLevelAttribute()
        {
            // The default is positive infinity, so when left untouched the reference-level range
            // is fully open.
            var maximumreferencelevelAttribute = AttributeFactory.CreateDoubleAttribute(
                     AttributeAccessBehavior.MonitorModeReadOnly,
                     UpdateBehavior.UML2,
                     new HelpSource(),
                     double.NegativeInfinity,
                     double.PositiveInfinity,
                     double.PositiveInfinity,
                     NumericValueFormatterFactory.CreateDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.DecibelMilliwatts),
                                                                             DoubleFormattingMode.DecimalPlaces, 2, MetricValueFormat.None, -1, false)
                     );
            maximumreferencelevelAttribute.Label = "Maximum Reference Level";
            return maximumreferencelevelAttribute;
        }

        #endregion Methods
    }
}
