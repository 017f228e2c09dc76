using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model of the de-embedding tier-two button. It shows whether de-embedding is applied
    /// and follows the applied attribute while the button is loaded.
    /// </summary>
    internal sealed class DeembeddingButtonViewModel : BaseViewModel, IViewModelAttributeActionListProvider, IDisposable
    {
        private readonly BooleanAttribute _deembeddingAppliedAttribute;
        private IBooleanViewModelAttribute _deembeddingAppliedViewModelAttribute;
        private IDisposable _disposableActionList;

        public DeembeddingButtonViewModel(BooleanAttribute deembeddingAppliedAttribute)
        {
            _deembeddingAppliedAttribute = deembeddingAppliedAttribute;
        }

        /// <summary>
        /// Gets a value indicating whether de-embedding is applied.
        /// </summary>
        public bool IsDeembeddingApplied => _deembeddingAppliedAttribute.CurrentValue;

        /// <summary>
        /// Registers the action list that keeps <see cref="IsDeembeddingApplied"/> up to date. The
        /// button calls this on each Loaded and disposes the registration on each Unloaded.
        /// </summary>
        public void CreateDisposableDeembeddingButtonViewModelActionList(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder)
        {
            _disposableActionList?.Dispose();
            _deembeddingAppliedViewModelAttribute = _deembeddingAppliedAttribute.CreateBooleanViewModelAttribute(tierOneSettingsPanelBuilder.UpdateStrategy);
            _disposableActionList = tierOneSettingsPanelBuilder.CreateDisposableViewModelActionList(this);
            NotifyPropertyChanged(nameof(IsDeembeddingApplied));
        }

        /// <inheritdoc />
        public IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists()
        {
            var actionList = AttributeActionListFactory.CreateViewModelAttributeActionList(NotifyPropertyChanged);
            actionList.Add(_deembeddingAppliedViewModelAttribute, () => IsDeembeddingApplied);
            return new[] { actionList };
        }

        /// <summary>
        /// Unregisters the action list; calling it again, or before any registration, does nothing.
        /// </summary>
        public void Dispose()
        {
            _disposableActionList?.Dispose();
            _disposableActionList = null;
        }
    }
}
