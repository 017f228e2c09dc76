/*
 * Exposes the auto-layout switch to the settings view. Changes are written through a view-model
 * attribute tied to the instrument, and its registered actions are released in FinalizeViewModel.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System;
    using System.Collections.Generic;
    using NationalInstruments;
    using NationalInstruments.InstrumentFramework;

    internal sealed class LayoutSettingsViewModel : BaseViewModel, IFinalizeViewModelObserver
    {
        private readonly IDisposable _disposableActionList;
        private readonly IBooleanViewModelAttribute _autoLayoutEnabledAttribute;

        public LayoutSettingsViewModel(ILayoutSettings layoutSettings, IInstrumentViewModel instrumentViewModel)
        {
            _autoLayoutEnabledAttribute = layoutSettings.CreateAutoLayoutEnabledViewModelAttribute(instrumentViewModel.Instrument);
            // Disposing this list in FinalizeViewModel releases what was registered for the
            // attribute with the instrument view model.
            _disposableActionList = InstrumentViewModelExtensions.CreateDisposableViewModelActionList(instrumentViewModel, _autoLayoutEnabledAttribute);
        }

        public bool AutoLayoutEnabled
        {
            // A null current value reads as false.
            get => _autoLayoutEnabledAttribute.CurrentValue.GetValueOrDefault();
            set
            {
                // Writing only on a real change avoids a redundant attribute update and
                // property-change notification.
                if (_autoLayoutEnabledAttribute.CurrentValue != value)
                {
                    _autoLayoutEnabledAttribute.CurrentValue = value;
                    NotifyPropertyChanged(nameof(AutoLayoutEnabled));
                }
            }
        }

        public void FinalizeViewModel()
        {
            _disposableActionList.Dispose();
        }
    }
}
