using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Node of the mode and measurement tree, with selection state, commands, breadcrumb path and
    /// the attributes it shows.
    /// </summary>
    internal interface ITreeItemViewModel : IFinalizeViewModelObserver
    {
        /// <summary>
        /// The name of the tree item.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the group name of tree item
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// Whether the item is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Whether the item is expanded.
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Whether the item is visible.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Child items of this tree item.
        /// </summary>
        ObservableCollection<ITreeItemViewModel> Children { get; }

        /// <summary>
        /// Path of tree items from the root to this item, used for breadcrumb navigation.
        /// </summary>
        public ObservableCollection<ITreeItemViewModel> BreadCrumbPath { get; }

        /// <summary>
        /// Select the tree item. Called from user interactions.
        /// </summary>
        public ICommandEx SelectTreeItem { get; }

        /// <summary>
        /// Add a new tree item. Called from user interactions.
        /// </summary>
        public IEnumerable<ICommandEx> AddTreeItem { get; }

        /// <summary>
        /// Copy the tree item. Called from user interactions.
        /// </summary>
        public ICommandEx CopyTreeItem { get; }

        /// <summary>
        /// Paste the tree item. Called from user interactions.
        /// </summary>
        public ICommandEx PasteTreeItem { get; }

        /// <summary>
        /// Duplicate the tree item. Called from user interactions.
        /// </summary>
        public ICommandEx DuplicateTreeItem { get; }

        /// <summary>
        /// Delete the tree item. Called from user interactions.
        /// </summary>
        public ICommandEx DeleteTreeItem { get; }

        /// <summary>
        /// Attributes to show when this tree item is selected.
        /// </summary>
        public ObservableCollection<IViewModelAttribute> ViewModelAttributes { get; }

        /// <summary>
        /// Whether the item is pending the selection change in the instrument memento. Used to prevent notification loops caused by multiple trees showing the same thing.
        /// </summary>
        bool PendingSelectionChange { get; set; }

        /// <summary>
        /// Recreate the child items. This should be called always after a change in the new memento, if the tree memento item causes the child tree items memento to be recreated in its property changed handler. Otherwise just run the property changed handler of the child memento items.
        /// </summary>
        void RefreshSelection();

        /// <summary>
        /// Ensure that the root, Mode and Measurement tree item correctly sets the ActiveModeItem, SelectedMeasurementItem and SelectedStateAttribute to the child.
        /// </summary>
        void InitializeTreeItem();
    }
}
