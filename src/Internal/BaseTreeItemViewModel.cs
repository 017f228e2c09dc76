/*
 * Base for the view models of tree nodes. It keeps bindable selection, expansion and visibility
 * flags, the list of child nodes, a breadcrumb path, and commands whose execute and can-execute
 * checks go to abstract handlers. A derived class must call Initialize, which builds the path,
 * children and commands, before InitializeTreeItem runs. InitializeTreeItem first syncs children
 * with their repeated-attribute collection, then refreshes visibility and selection, rebuilds the
 * add and delete commands, creates the action list and recurses into the children.
 * HandleAttributeCollectionResize adds or removes children at the end as a collection grows or
 * shrinks, and FinalizeViewModel disposes action lists down the tree.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.Shell;
using System;
using NationalInstruments.InstrumentFramework.Controls.Billboard;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal abstract class BaseTreeItemViewModel : BaseViewModel, ITreeItemViewModel, IFinalizeViewModelObserver
    {
        #region Fields

        /// <summary>
        /// Created in InitializeTreeItem only when the node has view model attributes;
        /// FinalizeViewModel disposes and clears it.
        /// </summary>
        private IDisposable _actionList;
        private bool _isSelected;
        private bool _isExpanded;
        private bool _isVisible;
        private ObservableCollection<IViewModelAttribute> _viewModelAttributes;
        private IEnumerable<ICommandEx> _addTreeItem;
        private ICommandEx _copyTreeItem;
        private ICommandEx _pasteTreeItem;
        private ICommandEx _duplicateTreeItem;
        private ICommandEx _deleteTreeItem;

        #endregion

        #region Properties

        public string GroupName { get; }

        public bool PendingSelectionChange { get; set; }

        /// <summary>
        /// The flag setters raise change notification only when the value actually changes.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyPropertyChanged(nameof(IsSelected));
                }
            }
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    NotifyPropertyChanged(nameof(IsExpanded));
                }
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    NotifyPropertyChanged(nameof(IsVisible));
                }
            }
        }

        public ObservableCollection<ITreeItemViewModel> Children { get; private set; }

        /// <summary>
        /// Ordered from the root down to this node, leaving out repeated-attribute collection
        /// nodes.
        /// </summary>
        public ObservableCollection<ITreeItemViewModel> BreadCrumbPath { get; private set; }

        public ICommandEx SelectTreeItem { get; private set; }

        /// <summary>
        /// Unlike the copy and paste commands, this setter notifies on every assignment, so the
        /// rebuild in InitializeTreeItem always refreshes bindings.
        /// </summary>
        public IEnumerable<ICommandEx> AddTreeItem
        {
            get => _addTreeItem;
            private set
            {
                _addTreeItem = value;
                NotifyPropertyChanged(nameof(AddTreeItem));
            }
        }

        public ICommandEx CopyTreeItem
        {
            get => _copyTreeItem;
            private set
            {
                if (_copyTreeItem != value)
                {
                    _copyTreeItem = value;
                    NotifyPropertyChanged(nameof(CopyTreeItem));
                }
            }
        }

        public ICommandEx PasteTreeItem
        {
            get => _pasteTreeItem;
            private set
            {
                if (_pasteTreeItem != value)
                {
                    _pasteTreeItem = value;
                    NotifyPropertyChanged(nameof(PasteTreeItem));
                }
            }
        }

        public ICommandEx DuplicateTreeItem
        {
            get => _duplicateTreeItem;
            private set
            {
                if (_duplicateTreeItem != value)
                {
                    _duplicateTreeItem = value;
                    NotifyPropertyChanged(nameof(DuplicateTreeItem));
                }
            }
        }

        public ICommandEx DeleteTreeItem
        {
            get => _deleteTreeItem;
            private set
            {
                _deleteTreeItem = value;
                NotifyPropertyChanged(nameof(DeleteTreeItem));
            }
        }

        public ObservableCollection<IViewModelAttribute> ViewModelAttributes
        {
            get => _viewModelAttributes;
            private set
            {
                if (_viewModelAttributes != value)
                {
                    _viewModelAttributes = value;
                    NotifyPropertyChanged(nameof(ViewModelAttributes));
                }
            }
        }
        public abstract string Name { get; }

        /// <summary>
        /// Null for the root. CreateBreadCrumbPath skips it for the root, while RefreshSelection
        /// dereferences it whenever the node is hidden and selected.
        /// </summary>
        protected ITreeItemViewModel ParentTreeItemViewModel { get; }

        protected IInstrumentViewModelInternal InstrumentViewModel { get; }

        protected IStorageManager<IRepeatedAttributeGroupInfo> CopyPasteManager { get; }

        #endregion

        #region Method

        protected abstract IEnumerable<ITreeItemViewModel> CreateChildrenViewModels();
        protected abstract ObservableCollection<IViewModelAttribute> GetViewModelAttributes();
        protected abstract void CheckForAttributeCollectionResize();
        protected abstract IEnumerable<ICommandEx> CreateAddCommand();
        protected abstract void CopyTreeItemCommandHandler();
        protected abstract bool CanCopyTreeItem();
        protected abstract void PasteTreeItemCommandHandler();
        protected abstract bool CanPasteTreeItem();
        protected abstract void DuplicateTreeItemCommandHandler();
        protected abstract bool CanDuplicateTreeItem();
        protected abstract void DeleteTreeItemCommandHandler();
        protected abstract bool CanDeleteTreeItem();

        /// <summary>
        /// Children, BreadCrumbPath and the commands stay null until Initialize runs. Nodes start
        /// expanded, with an empty attribute collection.
        /// </summary>
        protected BaseTreeItemViewModel(bool isVisible,
            ITreeItemViewModel parentTreeItemViewModel,
            string groupName,
            IInstrumentViewModelInternal instrumentViewModel,
            IStorageManager<IRepeatedAttributeGroupInfo> copyPasteManager)
        {
            ParentTreeItemViewModel = parentTreeItemViewModel;
            GroupName = groupName;
            InstrumentViewModel = instrumentViewModel;
            CopyPasteManager = copyPasteManager;

            IsExpanded = true;

            IsVisible = isVisible;

            ViewModelAttributes = new ObservableCollection<IViewModelAttribute>();
        }

        /// <summary>
        /// Resizing comes first so Children matches the collection count before visibility,
        /// selection and the children's own initialization run. The add and delete commands are
        /// rebuilt after the refresh, and an action list is created only for a non-empty attribute
        /// set. Children must already exist, so Initialize must have run.
        /// </summary>
        public void InitializeTreeItem()
        {
            CheckForAttributeCollectionResize();

            Refresh();

            AddTreeItem = CreateAddCommand();

            DeleteTreeItem = CreateDeleteCommand();

            var viewModelAttributes = GetViewModelAttributes();
            if (viewModelAttributes.Any())
            {
                _actionList =
                    InstrumentViewModel.CreateDisposableViewModelActionList(viewModelAttributes);
            }

            ViewModelAttributes = viewModelAttributes;

            Children.ForEach(iTreeItemViewModel => iTreeItemViewModel.InitializeTreeItem());

            NotifyPropertyChanged(nameof(Children));
        }

        /// <summary>
        /// A selected node that has become hidden passes selection to its parent, and the call
        /// repeats upward until it reaches a visible ancestor. This node's own IsSelected is left
        /// unchanged.
        /// </summary>
        public void RefreshSelection()
        {
            if (!IsVisible && IsSelected)
            {
                ParentTreeItemViewModel.IsSelected = true;
                ParentTreeItemViewModel.RefreshSelection();
            }
        }

        /// <summary>
        /// Clearing the field makes a repeated call skip the dispose. The null-conditional call on
        /// Children covers a node whose Initialize never ran.
        /// </summary>
        public void FinalizeViewModel()
        {
            _actionList?.Dispose();
            _actionList = null;

            Children?.ForEach(viewModel =>
            {
                viewModel.FinalizeViewModel();
            });
        }

        /// <summary>
        /// The label is computed once, when the command is created, from the group name and count;
        /// for example "Marker" with 2 groups gives "Marker 2". It does not follow later count
        /// changes unless the command is rebuilt. Executing runs AddRepeatedAttributeGroup through
        /// a hardware update and then the completion.
        /// </summary>
        protected static ICommandEx GetAddCommandForRepeatedAttributeCollection(IRepeatedAttributesCollection collection, IInstrumentViewModel instrumentViewModel, System.Action completion)
        {
            return new RelayCommandEx(
                    execute => instrumentViewModel.Instrument.UpdateHardwareWithAction(new UpdateAction(
                        collection.AddRepeatedAttributeGroup,
                        completion,
                        UpdateBehavior.UpdateOnValueChanged)),
                    canExecute => collection.CanAddRepeatedAttributeGroup())
            {
                LabelTitle = $"{collection.GroupName} {collection.Count}"
            };
        }

        /// <summary>
        /// Assumes one child per group, in collection order. A positive change adds nodes for the
        /// last changeInCount groups, with indices continuing from the current count; for example,
        /// 3 children and a change of +2 create indices 3 and 4. A negative change finalizes, then
        /// removes, that many children from the end. A pending selection moves to the last child,
        /// or to this node when none remain. A zero change leaves the pending flag set.
        /// </summary>
        protected void HandleAttributeCollectionResize(IRepeatedAttributesCollection repeatedAttributesCollection, int changeInCount)
        {
            if (changeInCount == 0)
            {
                return;
            }

            if (changeInCount > 0)
            {
                var newGroups = repeatedAttributesCollection.RepeatedAttributeGroupsList.TakeLast(changeInCount);
                var firstNewIndex = Children.Count;
                Children.AddRange(newGroups.Select((group, index) => new RepeatedAttributeGroupTreeItemViewModel(this, repeatedAttributesCollection, InstrumentViewModel,
                    CopyPasteManager, firstNewIndex + index, group)));

                if (PendingSelectionChange)
                {
                    Children.Last().IsSelected = true;
                    PendingSelectionChange = false;
                }
            }
            else
            {
                var removeCount = System.Math.Abs(changeInCount);
                // Finalizing before removal disposes the removed nodes' action lists while they
                // can still be reached.
                Children.TakeLast(removeCount).ForEach(child => child.FinalizeViewModel());
                Children.RemoveFromEnd(removeCount);

                if (PendingSelectionChange)
                {
                    if (Children.Any())
                    {
                        Children.Last().IsSelected = true;
                    }
                    else
                    {
                        IsSelected = true;
                    }
                    PendingSelectionChange = false;
                }
            }
        }

        /// <summary>
        /// BreadCrumbPath is set before children are created, so a child building its own path from
        /// this parent during CreateChildrenViewModels finds it in place.
        /// </summary>
        protected void Initialize()
        {
            BreadCrumbPath = CreateBreadCrumbPath();
            Children = new ObservableCollection<ITreeItemViewModel>(CreateChildrenViewModels());
            AddTreeItem = CreateAddCommand();
            CopyTreeItem = CreateCopyCommand();
            PasteTreeItem = CreatePasteCommand();
            DuplicateTreeItem = CreateDuplicateCommand();
            DeleteTreeItem = CreateDeleteCommand();

            // Selection has no can-execute check; the command only sets IsSelected to true.
            SelectTreeItem = new RelayCommandEx(o =>
            {
                IsSelected = true;
            });
        }

        /// <summary>
        /// The copy, paste, duplicate and delete commands hold no logic of their own; each passes
        /// both execution and the can-execute query to the matching abstract pair.
        /// </summary>
        private ICommandEx CreateCopyCommand()
        {
            return new RelayCommandEx(o =>
            {
                CopyTreeItemCommandHandler();
            }, o =>
            {
                return CanCopyTreeItem();
            });
        }

        private ICommandEx CreatePasteCommand()
        {
            return new RelayCommandEx(o =>
            {
                PasteTreeItemCommandHandler();
            }, o => CanPasteTreeItem());
        }

        private ICommandEx CreateDuplicateCommand()
        {
            return new RelayCommandEx(o =>
            {
                DuplicateTreeItemCommandHandler();
            }, o => CanDuplicateTreeItem());
        }

        private ICommandEx CreateDeleteCommand()
        {
            return new RelayCommandEx(o =>
            {
                DeleteTreeItemCommandHandler();
            }, o => CanDeleteTreeItem());
        }

        /// <summary>
        /// The parent's path is filtered rather than walked again. For example, a collection under
        /// the root gets [Root, Collection], and a group under that collection filters it out to
        /// get [Root, Group].
        /// </summary>
        private ObservableCollection<ITreeItemViewModel> CreateBreadCrumbPath()
        {
            var path = new List<ITreeItemViewModel>();

            if (!(this is RootTreeItemViewModel))
            {
                path.AddRange(ParentTreeItemViewModel.BreadCrumbPath.Where(iTreeItemViewModel => !(iTreeItemViewModel is RepeatedAttributeCollectionTreeItemViewModel)));
            }

            path.Add(this);
            return new ObservableCollection<ITreeItemViewModel>(path);
        }

        /// <summary>
        /// Visibility is refreshed first so RefreshSelection sees the updated IsVisible.
        /// </summary>
        private void Refresh()
        {
            RefreshVisibility();

            RefreshSelection();
        }

        /// <summary>
        /// Derived classes decide visibility here, typically by setting IsVisible.
        /// </summary>
        protected abstract void RefreshVisibility();

        #endregion
    }
}
