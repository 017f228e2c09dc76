/*
 * Attached properties that add behaviors to TreeViewItem elements: flagging whether the bound view
 * model has visible children, scrolling an item into view, and selecting an item on right click.
 * Each change callback ignores anything that is not a TreeViewItem. MonitorTreeViewItem hooks the
 * Loaded event, and the Loaded handler writes HasVisibleChildren, so HasVisibleChildren is
 * computed only when an item with MonitorTreeViewItem set to true loads.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
    internal sealed class TreeViewExtensions
    {
        #region MonitorTreeViewItem Attached Property

        public static readonly DependencyProperty MonitorTreeViewItemProperty =
            DependencyProperty.RegisterAttached(
                "MonitorTreeViewItem",
                typeof(bool),
                typeof(TreeViewExtensions),
                new PropertyMetadata(false, OnMonitorTreeViewItemChanged));

        public static bool GetMonitorTreeViewItem(DependencyObject obj)
        {
            return (bool)obj.GetValue(MonitorTreeViewItemProperty);
        }

        public static void SetMonitorTreeViewItem(DependencyObject obj, bool value)
        {
            obj.SetValue(MonitorTreeViewItemProperty, value);
        }

        private static void OnMonitorTreeViewItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TreeViewItem treeViewItem))
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                // Removing before adding keeps at most one Loaded subscription when the property
                // is set to true more than once; setting it back to false leaves any existing
                // subscription in place.
                treeViewItem.Loaded -= TreeViewItemOnLoaded;
                treeViewItem.Loaded += TreeViewItemOnLoaded;
            }
        }

        #endregion

        #region HasVisibleChildren Attached Property

        /// <summary>
        /// Written by TreeViewItemOnLoaded rather than by callers; it has no change callback and
        /// defaults to false, which stays its value for items that never load with monitoring on or
        /// whose DataContext is not an ITreeItemViewModel.
        /// </summary>
        public static readonly DependencyProperty HasVisibleChildrenProperty =
            DependencyProperty.RegisterAttached(
                "HasVisibleChildren",
                typeof(bool),
                typeof(TreeViewExtensions),
                new PropertyMetadata(false));

        public static bool GetHasVisibleChildren(DependencyObject obj)
        {
            return (bool)obj.GetValue(HasVisibleChildrenProperty);
        }

        public static void SetHasVisibleChildren(DependencyObject obj, bool value)
        {
            obj.SetValue(HasVisibleChildrenProperty, value);
        }

        private static void TreeViewItemOnLoaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is TreeViewItem treeViewItem))
            {
                return;
            }

            if (!(treeViewItem.DataContext is ITreeItemViewModel model))
            {
                return;
            }

            // Evaluated once per Loaded event, so later changes to child visibility are not
            // reflected until the item loads again; a model with no children gives false.
            bool hasVisibleChildItems = model.Children.Any(x => x.IsVisible);
            SetHasVisibleChildren(treeViewItem, hasVisibleChildItems);
        }

        #endregion

        #region ScrollSelectedItemIntoView Attached Property

        public static readonly DependencyProperty ScrollSelectedItemIntoViewProperty =
            DependencyProperty.RegisterAttached(
                "ScrollSelectedItemIntoView",
                typeof(bool),
                typeof(TreeViewExtensions),
                new PropertyMetadata(false, OnScrollSelectedItemIntoViewChanged));

        public static bool GetScrollSelectedItemIntoView(DependencyObject obj)
        {
            return (bool)obj.GetValue(ScrollSelectedItemIntoViewProperty);
        }

        public static void SetScrollSelectedItemIntoView(DependencyObject obj, bool value)
        {
            obj.SetValue(ScrollSelectedItemIntoViewProperty, value);
        }

        private static void OnScrollSelectedItemIntoViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TreeViewItem viewItem))
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                // Only a change to true scrolls; a value that stays true does not scroll again
                // until it becomes false and then true.
                viewItem.BringIntoView();
            }
        }

        #endregion

        #region SelectOnRightClick Attached Property
        public static readonly DependencyProperty SelectOnRightClickProperty =
            DependencyProperty.RegisterAttached(
                "SelectOnRightClick",
                typeof(bool),
                typeof(TreeViewExtensions),
                new PropertyMetadata(false, OnSelectOnRightClickChanged));

        public static bool GetSelectOnRightClick(DependencyObject obj)
        {
            return (bool)obj.GetValue(SelectOnRightClickProperty);
        }

        public static void SetSelectOnRightClick(DependencyObject obj, bool value)
        {
            obj.SetValue(SelectOnRightClickProperty, value);
        }

        private static void OnSelectOnRightClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TreeViewItem treeViewItem))
            {
                return;
            }

            // The handler is attached on any change of the value, including a change to false;
            // detaching first keeps it to one subscription.
            treeViewItem.PreviewMouseRightButtonDown -= TreeViewItem_OnPreviewMouseRightButtonDown;
            treeViewItem.PreviewMouseRightButtonDown += TreeViewItem_OnPreviewMouseRightButtonDown;
        }

        /// <summary>
        /// Gets selected TreeViewItem when you right click it.
        /// </summary>
        private static void TreeViewItem_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem treeViewItem =
                (sender as TreeViewItem);
            if (treeViewItem == null)
            {
                return;
            }
            // Selecting on the tunneling preview event makes the right-clicked item the selection
            // before the bubbling mouse events for the same click are raised.
            treeViewItem.IsSelected = true;
        }
        
        #endregion
    }
}
