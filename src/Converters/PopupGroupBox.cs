/*
 * An items control that is Large when measured wider than its MinWidth and Collapsed otherwise; in
 * the collapsed form a click opens a drop-down popup. MeasureOverride picks State from the width
 * constraint. A State change re-coerces IsDropDownOpen, which is forced to false unless the box is
 * Collapsed. Opening or closing the drop-down takes or releases subtree mouse capture. The popup
 * and panels come from template parts found in OnApplyTemplate, and clicks are ignored while no
 * popup part was found.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
[TemplatePart(Name = "PART_DialogLauncherButton", Type = typeof(Button))]
[TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
[TemplatePart(Name = "PART_UpPanel", Type = typeof(Panel))]
public class PopupGroupBox : ItemsControl
{
    public static readonly DependencyProperty StateProperty;
    public static readonly DependencyProperty MinContentProperty;
    public static readonly DependencyProperty IsDropDownOpenProperty;

    private Panel _upPanel;
    private Panel _parentPanel;

    static PopupGroupBox()
    {
        StateProperty = DependencyProperty.Register("State", typeof(PopupGroupBoxState), typeof(PopupGroupBox), new PropertyMetadata(PopupGroupBoxState.Large, OnStateChanged));
        MinContentProperty = DependencyProperty.Register("MinContent", typeof(object), typeof(PopupGroupBox), new PropertyMetadata());
        // The coercion runs on every set of IsDropDownOpen, so writing true while the box is Large
        // still reads back as false.
        IsDropDownOpenProperty = DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(PopupGroupBox),
                                                             new PropertyMetadata(false, OnIsOpenChanged, CoerceIsDropDownOpen));

        DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupGroupBox), new FrameworkPropertyMetadata(typeof(PopupGroupBox)));
        VisibilityProperty.AddOwner(typeof(PopupGroupBox), new PropertyMetadata());
    }

    public Popup DropDownPopup { get; private set; }

    public PopupGroupBoxState State
    {
        get => (PopupGroupBoxState)GetValue(StateProperty);
        set => SetValue(StateProperty, value);
    }

    public string MinContent
    {
        get => (string)GetValue(MinContentProperty);
        set => SetValue(MinContentProperty, value);
    }

    /// <summary> This property identifies whether Popup is Open or not. True if Popup is Open; otherwise, it is False. </summary>
    public bool IsDropDownOpen
    {
        get => (bool)GetValue(IsDropDownOpenProperty);
        set => SetValue(IsDropDownOpenProperty, value);
    }

    public override void OnApplyTemplate()
    {
        DropDownPopup = (GetTemplateChild("PART_Popup")as Popup);
        _upPanel = (GetTemplateChild("PART_UpPanel")as Panel);
        _parentPanel = (GetTemplateChild("PART_ParentPanel")as Panel);
    }

    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        // Only clicks whose source is the box itself count. Clicks reported from its items are
        // left alone and do not toggle the drop-down.
        if (e.Source != this || DropDownPopup == null)
            return;

        if (State == PopupGroupBoxState.Collapsed)
        {
            e.Handled = true;
            if (IsDropDownOpen == false)
            {
                IsDropDownOpen = true;
            }
            else
            {
                IsDropDownOpen = false;
            }
        }
    }

    protected override Size MeasureOverride(Size constraint)
    {
        // With MinWidth 100, a constraint of 100 or less gives Collapsed and 101 gives Large.
        // Setting State here re-coerces IsDropDownOpen, so widening a collapsed box with an open
        // drop-down closes it.
        if (constraint.Width <= MinWidth)
        {
            State = PopupGroupBoxState.Collapsed;
        }
        else
        {
            State = PopupGroupBoxState.Large;
        }
        return base.MeasureOverride(constraint);
    }

    private static object CoerceIsDropDownOpen(DependencyObject d, object basevalue)
    {
        var source = (PopupGroupBox)d;
        if (source.State != PopupGroupBoxState.Collapsed)
        {
            return false;
        }
        else
        {
            return basevalue;
        }
    }

    private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((PopupGroupBox)d).CoerceValue(IsDropDownOpenProperty);
    }

    private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var @this = (PopupGroupBox)d;
        if (@this.IsDropDownOpen)
        {
            @this.OnGroupBoxPopupOpening();
        }
        else
        {
            @this.OnGroupBoxPopupClosing();
        }
    }

    private void OnGroupBoxPopupClosing()
    {
        // Capture is released only if the box still holds it, so capture that another element has
        // since taken is left alone.
        if (Mouse.Captured == this)
            Mouse.Capture(null);
    }

    private void OnGroupBoxPopupOpening()
    {
        // SubTree capture sends mouse input to the box and its descendants while the drop-down is
        // open.
        Mouse.Capture(this, CaptureMode.SubTree);
    }
}
} //end namespace
