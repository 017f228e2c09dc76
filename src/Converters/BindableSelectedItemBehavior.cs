/*
 * Mirrors a TreeView's selected item into a bindable dependency property. Once the behavior is
 * attached, each selection change on the tree copies the new item into SelectedItem, so a binding
 * on that property can follow the selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
public class BindableSelectedItemBehavior : Behavior<TreeView>
{
    #region SelectedItem Property
    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.Register("SelectedItem", typeof(object), typeof(BindableSelectedItemBehavior));

    public object SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }
    #endregion

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        if (AssociatedObject != null)
            AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
    }

    private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        // Only the tree-to-property direction is wired. The property has no change callback, so
        // setting SelectedItem elsewhere leaves the tree's selection as it is.
        SelectedItem = e.NewValue;
    }
}
} //end namespace
