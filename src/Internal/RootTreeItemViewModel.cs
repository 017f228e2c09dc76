using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Top node of the acquisition settings tree. It cannot be deleted, copied, pasted or
    /// duplicated, and it is always visible.
    /// </summary>
    internal sealed class RootTreeItemViewModel : BaseTreeItemViewModel
    {
        private readonly IReadOnlyCollection<IRepeatedAttributesCollection> _repeatedAttributesCollections;
        private readonly ViewModelAttributeListCreatorDelegate _rootTreeItemViewModelAttributesCreator;

        public RootTreeItemViewModel(string name,
                                    IReadOnlyCollection<IRepeatedAttributesCollection> repeatedAttributesCollections,
                                    IInstrumentViewModelInternal instrumentViewModel,
                                    IStorageManager<IRepeatedAttributeGroupInfo> copyPasteManager,
                                    ViewModelAttributeListCreatorDelegate rootTreeItemViewModelAttributesCreator)
            : base(true, null, name, instrumentViewModel, copyPasteManager)
        {
            _repeatedAttributesCollections = repeatedAttributesCollections;
            _rootTreeItemViewModelAttributesCreator = rootTreeItemViewModelAttributesCreator;
            // Name is get-only here and set in the constructor before Initialize, so it is ready
            // before children are built.
            Name = name;
            Initialize();
        }

        public sealed override string Name { get; }

        protected override bool CanDeleteTreeItem()
        {
            return false;
        }

        protected override IEnumerable<ITreeItemViewModel> CreateChildrenViewModels()
        {
            // if there are two or more acquisition collections, we create a repeated attribute collection view model
            // for every collection.
            if (_repeatedAttributesCollections.Count > 1)
            {
                // Gives one child per collection, so the tree shows a level for each acquisition
                // collection.
                return _repeatedAttributesCollections.Select(repeatedAttributesCollection =>
                    new RepeatedAttributeCollectionTreeItemViewModel(this,
                                                                    repeatedAttributesCollection,
                                                                    InstrumentViewModel,
                                                                    CopyPasteManager));
            }

            // When there are fewer than two acquisition collections, we create a repeated attribute group view model
            // for every item in the collection. This makes refreshing of children simpler.
            return _repeatedAttributesCollections.SelectMany(repeatedAttributesCollection =>
                repeatedAttributesCollection.RepeatedAttributeGroupsList.Select((attributeGroup, index) =>
                    new RepeatedAttributeGroupTreeItemViewModel(this,
                                                                repeatedAttributesCollection,
                                                                InstrumentViewModel,
                                                                CopyPasteManager,
                                                                index,
                                                                attributeGroup)));
        }

        protected override ObservableCollection<IViewModelAttribute> GetViewModelAttributes()
        {
            return new ObservableCollection<IViewModelAttribute>(_rootTreeItemViewModelAttributesCreator());
        }

        /// <summary>
        /// With two or more collections, the children are collection nodes and not groups, so a
        /// change in group count does not match the child count.
        /// </summary>
        protected override void CheckForAttributeCollectionResize()
        {
            // this function is meant to check whether the children attribute view model collection should be updated
            // because the acquisition attributes collection was resized. This is only applicable when there is only one
            // acquisition attributes collection, because this is the only case where this collection is the one asked by the
            // tree to produce the children view model.
            if (_repeatedAttributesCollections.Count == 1)
            {
                var acquisitionAttributesCollection = _repeatedAttributesCollections.First();
                var currentAcquisitionCollectionSize = acquisitionAttributesCollection.Count;
                // The difference is positive when groups were added and negative when removed. For
                // example, 5 groups against 3 children gives +2.
                HandleAttributeCollectionResize(acquisitionAttributesCollection,
                    currentAcquisitionCollectionSize - Children.Count);
            }
        }

        protected override IEnumerable<ICommandEx> CreateAddCommand()
        {
            // Offers one add command per collection that can still take a group; a full collection
            // gives no command.
            return _repeatedAttributesCollections
                .Where(collection => collection.CanAddRepeatedAttributeGroup())
                .Select(collection => GetAddCommandForRepeatedAttributeCollection(collection,
                    InstrumentViewModel,
                    () => PendingSelectionChange = true));
        }

        protected override void CopyTreeItemCommandHandler()
        {
            //This operation is not allowed on the root tree item
            //Therefore, there is no functionality that represents it.
            //It is included in the List of Commands for the sake of completion.
            throw new System.NotSupportedException();
        }

        protected override bool CanCopyTreeItem()
        {
            return false;
        }

        protected override void PasteTreeItemCommandHandler()
        {
            //This operation is not allowed on the root tree item
            //Therefore, there is no functionality that represents it.
            throw new System.NotSupportedException();
        }

        protected override bool CanPasteTreeItem()
        {
            return false;
        }

        protected override void DuplicateTreeItemCommandHandler()
        {
            //This operation is not allowed on the root tree item
            //Therefore, there is no functionality that represents it.
            //It is included in the List of Commands for the sake of completion.
            throw new System.NotSupportedException();
        }

        protected override bool CanDuplicateTreeItem()
        {
            return false;
        }

        protected override void DeleteTreeItemCommandHandler()
        {
            //This operation is not allowed on the root tree item
            //Therefore, there is no functionality that represents it.
            //It is included in the List of Commands for the sake of completion.
            throw new System.NotSupportedException();
        }

        protected override void RefreshVisibility()
        {
            IsVisible = true;
        }
    }
}
