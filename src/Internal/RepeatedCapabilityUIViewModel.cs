/*
 * Backs the repeated-capability view. It owns a tree with a single root built from the given
 * collections, forwards initialize and finalize calls to that tree, and saves or removes the
 * hosting control as a memento under its identifier. The control calls these methods from its
 * Loaded and Unloaded events.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NationalInstruments.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class RepeatedCapabilityUIViewModel : BaseViewModel, IFinalizeViewModelObserver
    {
        private readonly TierTwoMementoManager _tierTwoMementoManager;
        private readonly string _uniqueIdentifier;
        private ITreeItemViewModel _selectedTreeItemViewModel;

        public RepeatedCapabilityUIViewModel(TierTwoMementoManager tierTwoMementoManager,
			string uniqueIdentifier,
			string name,
			IReadOnlyCollection<IRepeatedAttributesCollection> repeatedAttributesCollection,
			IInstrumentViewModelInternal instrumentViewModel,
			ViewModelAttributeListCreatorDelegate rootTreeItemViewModelAttributesCreator)
        {
            // Runs before the tree is built, because the root item is given CopyPasteManager.
            InitializeCopyPasteManager();
            _tierTwoMementoManager = tierTwoMementoManager;
            _uniqueIdentifier = uniqueIdentifier;
            // The margin resource is negated in the third position only; the cast throws if the
            // resource is absent or not a double.
            var margin = (double)RFSigAnResources.GetReference()[@"TierTwoScrollBarMarginWithLeftPane"];
            TierTwoScrollBarMarginOffset = new[] { 0, 0, -margin, 0 };

            TreeItems = new ObservableCollection<ITreeItemViewModel>(
                new RootTreeItemViewModel[]
                {
                    new RootTreeItemViewModel(name, repeatedAttributesCollection, instrumentViewModel, CopyPasteManager, rootTreeItemViewModelAttributesCreator)
                });
            // The root is selected at construction, before InitializeTreeItems runs.
            TreeItems.First().IsSelected = true;
        }

        public IStorageManager<IRepeatedAttributeGroupInfo> CopyPasteManager { get; private set; } // copy paste is not supported in RF-SA

        public ObservableCollection<ITreeItemViewModel> TreeItems { get; private set; }

        public ITreeItemViewModel SelectedTreeItemViewModel
        {
            get => _selectedTreeItemViewModel;

            set
            {
                // Change notification fires only when a different item is assigned.
                if (_selectedTreeItemViewModel != value)
                {
                    _selectedTreeItemViewModel = value;
                    NotifyPropertyChanged(nameof(SelectedTreeItemViewModel));
                }
            }
        }

        public double[] TierTwoScrollBarMarginOffset { get; }

        public void InitializeTreeItems()
        {
            TreeItems?.ForEach(treeItemViewModel => treeItemViewModel.InitializeTreeItem());
        }

        public void FinalizeViewModel()
        {
            TreeItems?.ForEach(treeViewModel => treeViewModel.FinalizeViewModel());
        }

        public void SaveMemento(RepeatedCapabilityUI repeatedCapabilityUi)
        {
            // Saving under the identifier that ClearMemento also uses lets
            // RepeatedCapabilityUIBuilder find and reuse this control while it stays loaded.
            _tierTwoMementoManager.SaveMemento(_uniqueIdentifier, new RepeatedCapabilityUIMemento(repeatedCapabilityUi));
        }

        public void ClearMemento()
        {
            _tierTwoMementoManager.RemoveMemento(_uniqueIdentifier);
        }

        /// <summary>
        /// Stores one placeholder entry, an empty group with no attributes or collections and an
        /// empty name, so the storage holds an entry from the start.
        /// </summary>
        private void InitializeCopyPasteManager()
        {
			// creating for paste disabled states. 
			// Empty data is enough for now.
			var emptyRepeatedAttributeGroup = RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(new List<IDriverAttribute>(), new List<IRepeatedAttributesCollection>());

            var copiedAttributesGroupInfo = new CopiedRepeatedAttributeGroupInfo(
				emptyRepeatedAttributeGroup,
                string.Empty);
            
            CopyPasteManager = new InMemoryStorageManager<IRepeatedAttributeGroupInfo>();
            CopyPasteManager.Store(copiedAttributesGroupInfo);
        }
    }
}
