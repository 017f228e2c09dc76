#nullable enable

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using Cursor = NationalInstruments.Controls.Cursor;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
/// <summary>
/// This static class provides extra graph features used by the signal analyzer.
/// </summary>
public static class GraphExtensions
{
    /// <summary>
    /// Stores one synchronizer per graph, so replacing ChildrenSource reuses it instead of building
    /// another.
    /// </summary>
    public static readonly DependencyProperty ChildrenSynchronizerProperty =
        DependencyProperty.RegisterAttached("ChildrenSynchronizer", typeof(CollectionViewSynchronizer), typeof(GraphExtensions));

    public static readonly DependencyProperty ChildrenSourceProperty =
        DependencyProperty.RegisterAttached("ChildrenSource",
                                            typeof(IEnumerable),
                                            typeof(GraphExtensions),
                                            new PropertyMetadata(null, OnChildrenSourceChanged));

    public static readonly DependencyProperty CursorValueProperty =
        DependencyProperty.RegisterAttached("CursorValue",
                                            typeof(ICursorViewModel),
                                            typeof(GraphExtensions),
                                            new PropertyMetadata(OnCursorValueChanged));

    public static readonly DependencyProperty MouseCaptureProperty =
        DependencyProperty.RegisterAttached("MouseCapture",
                                            typeof(bool),
                                            typeof(GraphExtensions),
                                            new PropertyMetadata(false));

    public static IEnumerable GetChildrenSource(Graph g) => (IEnumerable)g.GetValue(ChildrenSourceProperty);

    public static void SetChildrenSource(Graph g, IEnumerable value) => g.SetValue(ChildrenSourceProperty, value);

    public static ICursorViewModel GetCursorValue(Cursor g) => (ICursorViewModel)g.GetValue(CursorValueProperty);

    public static void SetCursorValue(Cursor g, ICursorViewModel value) => g.SetValue(CursorValueProperty, value);

    private static void OnChildrenSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var g = (Graph)d;
        var synchronizer = (CollectionViewSynchronizer)g.GetValue(ChildrenSynchronizerProperty);
        if (synchronizer == null)
        {
            synchronizer = new CollectionViewSynchronizer { TargetCollection = g.Children };
            g.SetValue(ChildrenSynchronizerProperty, synchronizer);
        }
        // The graph's Children stay the target; only the source view is swapped.
        synchronizer.SourceCollection = CollectionViewSource.GetDefaultView(e.NewValue);
    }

    /// <summary>
    /// Runs once the cursor is loaded and can map data to screen coordinates. Each handler is
    /// removed before it is added, so repeated loads never subscribe it twice.
    /// </summary>
    private static void Cursor_Loaded(object sender, RoutedEventArgs e)
    {
        var cursor = sender as Cursor;
        var cursorData = GetCursorValue(cursor);
        SetCursorPosition(cursor, cursorData);
        cursor.Loaded -= Cursor_Loaded;
        cursor.PositionChanged -= (Cursor_PositionChanged);
        cursor.GotMouseCapture -= Cursor_GotMouseCapture;
        cursor.LostMouseCapture -= Cursor_LostMouseCapture;
        cursor.Unloaded -= Cursor_Unloaded;

        cursor.PositionChanged += (Cursor_PositionChanged);
        cursor.GotMouseCapture += Cursor_GotMouseCapture;
        cursor.LostMouseCapture += Cursor_LostMouseCapture;
        cursor.Unloaded += Cursor_Unloaded;
        e.Handled = true;
    }

    /// <summary>
    /// Writes the dragged position back only while the user holds mouse capture. Moves made by
    /// SetCursorPosition therefore never feed back into the view model.
    /// </summary>
    private static void Cursor_PositionChanged(object sender, EventArgs e)
    {
        var c = sender as Cursor;
        if (c == null)
            return;

        if (!(bool)c.GetValue(MouseCaptureProperty))
            return;

        var value = new List<double>(2);
        // A double is kept as is, and a DateTime becomes seconds since midnight (01:30:00 becomes
        // 5400). Any other axis value becomes 0.
        foreach (var a in c.Value)
        {
            if (a is double dv)
                value.Add(dv);
            else if (a is DateTime dtv)
                value.Add(dtv.TimeOfDay.TotalSeconds);
            else
                value.Add(0.0);
        }
        GetCursorValue(c).CursorValue = value;

    }

    private static void Cursor_Unloaded(object sender, RoutedEventArgs e)
    {
        (sender as Cursor).LostMouseCapture -= Cursor_LostMouseCapture;
        (sender as Cursor).GotMouseCapture -= Cursor_GotMouseCapture;
        (sender as Cursor).Unloaded -= Cursor_Unloaded;
        (sender as Cursor).Loaded -= Cursor_Loaded;
        (sender as Cursor).Loaded += Cursor_Loaded;
        e.Handled = true;
    }

    /// <summary>
    /// Drag start: this marker becomes the active one. A fixed marker moves freely, while any other
    /// marker snaps to plot data.
    /// </summary>
    private static void Cursor_GotMouseCapture(object sender, MouseEventArgs e)
    {
        var c = sender as Cursor;
        c.SetCurrentValue(MouseCaptureProperty, true);
        var cursorData = GetCursorValue(c);
        cursorData.SetAsActiveMarker();
        //the problem with snap to data when marker is not selected is that, y value changes when selected

        //We need following to ensure that dragging happens forcibly according to data
        if (cursorData.IsFixedMarker)
            c.SnapToData = false;
        else
            c.SnapToData = true;
        e.Handled = true;
    }

    /// <summary>
    /// Positions the cursor now and again on Loaded, because before layout the screen conversion
    /// can fail.
    /// </summary>
    private static void OnCursorValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var cursor = d as Cursor;
        var cursorData = e.NewValue as ICursorViewModel;
        if (cursor != null && cursorData != null)
        {
            cursor.Loaded += Cursor_Loaded;
            SetCursorPosition(cursor, cursorData);
        }
    }

    /// <summary>
    /// Drag end: lets the view model drive the position again, and turns snapping off.
    /// </summary>
    private static void Cursor_LostMouseCapture(object sender, MouseEventArgs e)
    {
        (sender as Cursor).SetCurrentValue(MouseCaptureProperty, false);
        (sender as Cursor).SnapToData = false;
        e.Handled = true;
    }

    /// <summary>
    /// Copies the view-model position onto the cursor, but never while the user is dragging it.
    /// </summary>
    private static void SetCursorPosition(Cursor cursor, ICursorViewModel cursorData)
    {
        // Move the cursor position only if it is not being dragged by the user.
        if ((bool)cursor.GetValue(MouseCaptureProperty))
            return;

        if (cursorData == null || cursorData.CursorValue == null)
            return;

        // If the control is being loaded or resized, the Height and Width are zero
        // which causes the conversion to screen coordinates to fail. We still need
        // to ensure that the screen coordinates stay in sync with our cursor data
        // so we will update the cursor position later when the control is measured
        // and has a valid width and height.
        if (cursorData.CursorValue.Any(val => double.IsNaN(val)))
            return;

        cursor.SetDataPosition(cursorData.CursorValue.ToArray());
        var t = cursor.GetScreenPosition();
        // Check for NaN and Infinity, because this can happen if the graph is not rendered or if the position is not in the graph
        if (!IsValidScreenPosition(t))
            return;
        // A screen Y under 8 is treated as off the top edge and pushed down. For example, -10
        // becomes 4 and 3 becomes 8. MouseCapture is false here, so the resulting PositionChanged
        // does not write back.
        if (t.Y < 8)
        {
            cursorData.IsOffScreen = true;
            if (t.Y < 0)
                t.Y = 4;
            else
                t.Y = t.Y+4+1;
            cursor.SetScreenPosition(t);
        }
        else
            cursorData.IsOffScreen = false;
    }

    /// <summary>
    /// Rejects a position with NaN or infinity in either coordinate.
    /// </summary>
    private static bool IsValidScreenPosition(Point screenPosition)
    {
        return !double.IsNaN(screenPosition.Y)
            && !double.IsNaN(screenPosition.X)
            && !double.IsInfinity(screenPosition.Y)
            && !double.IsInfinity(screenPosition.X);
    }
}
} //end namespace
