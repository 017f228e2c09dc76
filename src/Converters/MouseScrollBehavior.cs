/*
 * Lets an element opt out of mouse-wheel scrolling. When CanMouseScroll is false, the behavior
 * handles the tunneling PreviewMouseWheel on the attached element. It then raises a fresh bubbling
 * MouseWheel from that element, so the wheel goes to its ancestors instead of its content.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
public sealed class MouseScrollBehavior : Behavior<UIElement>
{
    public MouseScrollBehavior()
    {
    }

    #region CanMouseScroll Property

    /// <summary>
    /// Defaults to true, so the wheel works normally until the property is set to false.
    /// </summary>
    public static readonly DependencyProperty CanMouseScrollProperty =
        DependencyProperty.Register("CanMouseScroll", typeof(bool), typeof(MouseScrollBehavior), new PropertyMetadata(true));

    public bool CanMouseScroll
    {
        get => (bool)GetValue(CanMouseScrollProperty);
        set => SetValue(CanMouseScrollProperty, value);
    }

    #endregion

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;
        base.OnDetaching();
    }

    private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (CanMouseScroll == false)
        {
            // Handling the preview stops the wheel from reaching the element's descendants, such
            // as an inner scroll viewer. The copy raised next starts at the element itself and
            // bubbles upward.
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            AssociatedObject.RaiseEvent(eventArg);
        }
    }
}
} //end namespace
