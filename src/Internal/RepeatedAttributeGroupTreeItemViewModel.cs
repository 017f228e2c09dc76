/*
 * Shows one entry of a repeated attribute collection as a tree node and wires its tree commands to
 * the data behind it. The node's children depend on how many repeated collections the group holds.
 * With two or more, each collection gets its own node. With one or none, that level is flattened
 * and the groups sit directly under this node. Paste, duplicate and delete change data only inside
 * an UpdateAction passed to the instrument's UpdateHardwareWithAction. Duplicate and delete also
 * set PendingSelectionChange on the parent node in their completion step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class RepeatedAttributeGroupTreeItemViewModel : BaseTreeItemViewModel
    {
        /// <summary>
        /// Position of this group in its parent collection; from CreateChildrenViewModels it is the
        /// zero-based index from Select. It feeds the displayed name, the delete check and the
        /// delete itself.
        /// </summary>
        private readonly int _index;
        private readonly IRepeatedAttributeGroup _repeatedAttributeGroup;
        /// <summary>
        /// The collection that owns this group; copy, paste, duplicate, delete and visibility ask
        /// it rather than the group.
        /// </summary>
        private readonly IRepeatedAttributesCollection _parentRepeatedAttributesCollection;

        public RepeatedAttributeGroupTreeItemViewModel(
            ITreeItemViewModel parentViewModel,
            IRepeatedAttributesCollection parentRepeatedCollection,
            IInstrumentViewModelInternal instrumentViewModel,
            IStorageManager<IRepeatedAttributeGroupInfo> copyPasteManager,
            int index,
            IRepeatedAttributeGroup repeatedAttributeGroup)
            : base(parentRepeatedCollection.Viewable, parentViewModel, parentRepeatedCollection.GroupName, instrumentViewModel, copyPasteManager)
        {
            _index = index;
            _repeatedAttributeGroup = repeatedAttributeGroup;
            _parentRepeatedAttributesCollection = parentRepeatedCollection;
            // Runs only after all three fields are assigned, because the overrides below read
            // them.
            Initialize();
        }

        /// <inheritdoc/>
        public override string Name
        {
            get
            {
                // The name is the group name followed by the index, e.g. GroupName "Group" with
                // index 2 gives "Group 2".
                return $"{GroupName} {_index}";
            }
        }

        /// <inheritdoc/>
        protected override bool CanDeleteTreeItem()
        {
            // The parent decides per index whether this entry may be removed.
            return _parentRepeatedAttributesCollection.CanDeleteRepeatedAttributeGroup(_index);
        }

        /// <inheritdoc/>
        protected override IEnumerable<ITreeItemViewModel> CreateChildrenViewModels()
        {
            // check if there are any nested collections
            // there aren't any nested collections for repeated attribute collections that have no inner attributes,
            // so need to check how many collections there are.
            if (_repeatedAttributeGroup.RepeatedAttributesCollections.Count > 1)
            {
                // Two or more collections: each becomes a
                // RepeatedAttributeCollectionTreeItemViewModel, adding one tree level between this
                // node and the groups.
                return _repeatedAttributeGroup.RepeatedAttributesCollections.Select(
                    repeatedAttributesCollection =>
                    {
                        return new RepeatedAttributeCollectionTreeItemViewModel(
                            this,
                            repeatedAttributesCollection,
                            InstrumentViewModel,
                            CopyPasteManager);
                    });
            }

            // One collection or none: that level is skipped and each group becomes a direct child,
            // indexed 0, 1, 2 in list order; with no collections SelectMany yields no children.
            return _repeatedAttributeGroup.RepeatedAttributesCollections.SelectMany(
                repeatedAttributesCollection =>
                {
                    return repeatedAttributesCollection.RepeatedAttributeGroupsList.Select(
                        (attributeGroup, index) =>
                        {
                            return new RepeatedAttributeGroupTreeItemViewModel(
                                this,
                                repeatedAttributesCollection,
                                InstrumentViewModel,
                                CopyPasteManager,
                                index,
                                attributeGroup);
                        });
                });
        }

        /// <inheritdoc/>
        protected override ObservableCollection<IViewModelAttribute> GetViewModelAttributes()
        {
            // get count attribute from collections
            var viewModelAttributes = _repeatedAttributeGroup.RepeatedAttributesCollections.Select(
                collection =>
                {
                    // The boolean result is discarded; only non-null out values get past the Where
                    // that follows.
                    collection.TryCreateViewModelAttributeForCountAttribute(InstrumentViewModel.Instrument, out var viewModelAttribute);
                    return viewModelAttribute;
                })?.Where(viewModelAttribute => viewModelAttribute != null)
                .Concat(
                     _repeatedAttributeGroup.Attributes.Where(attribute => attribute.Viewable)
                     .Select(attribute => attribute.CreateViewModelAttribute((IAttributeUpdateStrategy)InstrumentViewModel.Instrument, null)));

            // The list holds count attributes first, then this group's viewable attributes, in
            // that order.
            return new ObservableCollection<IViewModelAttribute>(viewModelAttributes);
        }

        /// <inheritdoc/>
        protected override void CheckForAttributeCollectionResize()
        {
            // Only the flattened layout is resized here, since only then do Children line up
            // one-to-one with one collection's groups.
            if (_repeatedAttributeGroup.RepeatedAttributesCollections.Count == 1)
            {
                var singleCollection = _repeatedAttributeGroup.RepeatedAttributesCollections.First();
                // The count minus the current children gives the signed change, e.g. count 5 with
                // 3 children passes 2, and count 1 with 3 children passes -2.
                var visibleCount = singleCollection.Count;

                // resize the attribute collection if the value of the count attribute changes
                HandleAttributeCollectionResize(singleCollection, visibleCount - Children.Count);
            }
        }

        /// <inheritdoc/>
        protected override IEnumerable<ICommandEx> CreateAddCommand()
        {
            // One add command per collection that can take a new group right now; if none can, the
            // sequence is empty.
            return
                _repeatedAttributeGroup.RepeatedAttributesCollections.Where(collection => collection.CanAddRepeatedAttributeGroup())
                    .Select((collection) => GetAddCommandForRepeatedAttributeCollection(collection, InstrumentViewModel, GetCompletionActionForAddCommand(collection)));
        }

        /// <inheritdoc/>
        protected override void CopyTreeItemCommandHandler()
        {
            // The group name is stored with the group so CanPasteTreeItem can check that a later
            // paste target is the same kind.
            var copiedRepeatedAttributeGroupInfo = new CopiedRepeatedAttributeGroupInfo(_repeatedAttributeGroup, GroupName);
            CopyPasteManager.Store(copiedRepeatedAttributeGroupInfo);
        }

        /// <inheritdoc/>
        protected override bool CanCopyTreeItem()
        {
            // if the parent collection is overwriteable, it's fine to copy.
            return _parentRepeatedAttributesCollection.CanOverwrite();
        }

        /// <inheritdoc/>
        protected override void PasteTreeItemCommandHandler()
        {
            // Reads whatever group was stored last; pasting a group onto itself returns early
            // without an update.
            var copiedRepeatedAttributeGroupInfo = CopyPasteManager.Retrieve();

            if (copiedRepeatedAttributeGroupInfo.CopiedGroup.Equals(_repeatedAttributeGroup))
            {
                // overwriting group with itself is a no-op.
                return;
            }

            var sourceManager = InstrumentViewModel.InstrumentMemento.RepeatedAttributeSourceManager;
            // The overwrite is deferred into an action so it runs through the instrument's update
            // path; paste passes no completion action, so it requests no selection change.
            Action copyAction = () =>
            {
                _repeatedAttributeGroup.Overwrite(copiedRepeatedAttributeGroupInfo.CopiedGroup, sourceManager);
            };

            var updateAction = new UpdateAction(copyAction);
            InstrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        /// <inheritdoc/>
        protected override bool CanPasteTreeItem()
        {
            // Paste is allowed only when the stored group's name matches this node's GroupName and
            // the parent collection can be overwritten.
            var copiedRepeatedAttributeGroupInfo = CopyPasteManager.Retrieve();

            // if the group we're copying to corresponds to the same kind of group and the parent collection is overwriteable, it's fine.
            return copiedRepeatedAttributeGroupInfo.GroupName.Equals(GroupName) && _parentRepeatedAttributesCollection.CanOverwrite();
        }

        /// <inheritdoc/>
        protected override void DuplicateTreeItemCommandHandler()
        {
            var sourceManager = InstrumentViewModel.InstrumentMemento.RepeatedAttributeSourceManager;
            Action addNewGroupAndSmartCopyInnerState = () =>
            {
                // Appends a new group to the parent collection, passing this group and the source
                // manager so the new group's inner state is copied from it.
                _parentRepeatedAttributesCollection.AddRepeatedAttributeGroup(_repeatedAttributeGroup, sourceManager);
            };

            Action completeUpdateAction = () =>
            {
                // The new group shows up as a sibling under the parent node, so the selection flag
                // is set on the parent.
                ParentTreeItemViewModel.PendingSelectionChange = true;
            };

            var updateAction = new UpdateAction(addNewGroupAndSmartCopyInnerState, completeUpdateAction);
            InstrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        /// <inheritdoc/>
        protected override bool CanDuplicateTreeItem()
        {
            return _parentRepeatedAttributesCollection.CanAddRepeatedAttributeGroup();
        }

        /// <inheritdoc/>
        protected override void DeleteTreeItemCommandHandler()
        {
            Action deleteGroupAction = () =>
            {
                // Removes by the stored index, so _index must still match this group's place in
                // the collection when the action runs.
                _parentRepeatedAttributesCollection.DeleteRepeatedAttributeGroup(_index);
            };

            Action completeUpdateAction = () =>
            {
                // This node goes away, so the selection change is flagged on the parent instead.
                ParentTreeItemViewModel.PendingSelectionChange = true;
            };

            var updateAction = new UpdateAction(deleteGroupAction, completeUpdateAction);
            InstrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        /// <inheritdoc/>
        protected override void RefreshVisibility()
        {
            // Visibility follows the parent collection's Viewable flag, not anything on the group.
            this.IsVisible = _parentRepeatedAttributesCollection.Viewable;
        }

        private Action GetCompletionActionForAddCommand(IRepeatedAttributesCollection collection)
        {
            // Uses the same test as CreateChildrenViewModels, so the completion targets the node
            // the new group will appear under.
            if (_repeatedAttributeGroup.RepeatedAttributesCollections.Count > 1)
            {
                // this means there are more than one repeated attribute collections, and hence there are nested tree items.
                var childTreeItemViewModel = Children.FirstOrDefault(treeItemViewModel => treeItemViewModel.GroupName == collection.GroupName);

                return () =>
                {
                    childTreeItemViewModel.PendingSelectionChange = true;
                };
            }
            else
            {
                return () =>
                {
                    // Flattened layout: new groups appear directly under this node, so the flag is
                    // set here.
                    PendingSelectionChange = true;
                };
            }
        }
    }
}
