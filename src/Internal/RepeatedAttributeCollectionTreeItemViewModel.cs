/*
 * Tree node for one repeated-attributes collection. It has one child node per repeated attribute
 * group, each given its index. It offers an add command only when the collection allows one, and
 * it disables copy, paste, duplicate and delete, whose handlers throw. Its visibility and initial
 * state follow the collection's Viewable flag.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class RepeatedAttributeCollectionTreeItemViewModel : BaseTreeItemViewModel
    {
        private readonly IRepeatedAttributesCollection _repeatedAttributesCollection;

        public RepeatedAttributeCollectionTreeItemViewModel(ITreeItemViewModel parentViewModel,
            IRepeatedAttributesCollection repeatedAttributesCollection, IInstrumentViewModelInternal instrumentViewModel,
            IStorageManager<IRepeatedAttributeGroupInfo> copyPasteManager)
            : base(repeatedAttributesCollection.Viewable, parentViewModel, repeatedAttributesCollection.GroupName,
                instrumentViewModel, copyPasteManager)
        {
            _repeatedAttributesCollection = repeatedAttributesCollection;
            // Initialize runs only after the collection field is assigned, so any override it
            // reaches can read the collection.
            Initialize();
        }

        public override string Name => GroupName;

        protected override bool CanDeleteTreeItem() => false;

        /// <summary>
        /// Each child receives its position in RepeatedAttributeGroupsList as its index.
        /// </summary>
        protected override IEnumerable<ITreeItemViewModel> CreateChildrenViewModels() =>
            _repeatedAttributesCollection.RepeatedAttributeGroupsList.Select(
                (repeatedAttributeGroup, index) =>
                    new RepeatedAttributeGroupTreeItemViewModel(this, _repeatedAttributesCollection,
                        InstrumentViewModel, CopyPasteManager, index,
                        repeatedAttributeGroup));

        protected override ObservableCollection<IViewModelAttribute> GetViewModelAttributes() =>
            new ObservableCollection<IViewModelAttribute>();

        protected override void CheckForAttributeCollectionResize()
        {
            var repeatedAttributeGroupListCount = _repeatedAttributesCollection.Count;
            // The difference is positive when groups were added and negative when removed. For
            // example, 4 groups against 3 children passes +1.
            HandleAttributeCollectionResize(_repeatedAttributesCollection, repeatedAttributeGroupListCount - Children.Count);
        }

        /// <summary>
        /// The callback sets PendingSelectionChange when an add runs. If adding is not allowed, no
        /// command is offered.
        /// </summary>
        protected override IEnumerable<ICommandEx> CreateAddCommand() =>
            _repeatedAttributesCollection.CanAddRepeatedAttributeGroup()
                ? GetAddCommandForRepeatedAttributeCollection(_repeatedAttributesCollection, InstrumentViewModel,
                    () => PendingSelectionChange = true).ToEnumerable()
                : Enumerable.Empty<ICommandEx>();

        protected override void CopyTreeItemCommandHandler() => throw new System.NotSupportedException();

        protected override bool CanCopyTreeItem() => false;

        protected override void PasteTreeItemCommandHandler() => throw new System.NotSupportedException();

        protected override bool CanPasteTreeItem() => false;

        protected override void DuplicateTreeItemCommandHandler() => throw new System.NotSupportedException();

        protected override bool CanDuplicateTreeItem() => false;

        protected override void DeleteTreeItemCommandHandler() => throw new System.NotSupportedException();

        /// <summary>
        /// Visibility is re-read from the collection's Viewable flag on every refresh.
        /// </summary>
        protected override void RefreshVisibility() => IsVisible = _repeatedAttributesCollection.Viewable;
    }
}
