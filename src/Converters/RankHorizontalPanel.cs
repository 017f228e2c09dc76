/*
 * Measures its children as a row and, when their natural widths don't fit, shrinks them one at a
 * time starting from the last. A first pass gives each child unlimited width to learn its natural
 * width. That pass records each child's minimum, its MinWidth plus left and right margins, and
 * stores the sum as the panel's own MinWidth. If the natural total meets or exceeds the available
 * width, children are remeasured from right to left at reduced widths until the total fits.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
public class RankHorizontalPanel : StackPanel
{
    public static readonly DependencyProperty MinContentWidthProperty = DependencyProperty.Register(
        "MinContentWidth",
        typeof(double),
        typeof(RankHorizontalPanel),
        new FrameworkPropertyMetadata(60.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public void SetMinContentWidth(double value)
    {
        SetValue(MinContentWidthProperty, value);
    }

    public double GetMinContentWidth()
    {
        return (double)GetValue(MinContentWidthProperty);
    }

    protected override Size MeasureOverride(Size constraint)
    {
        var desiredSize = MeasureForInfiniteSize(constraint, out var childList);
        double reducedWidth = 0.0; //this is reduced width of child at ith index based on its maximum width
        double childwidth = 0.0;

        if (desiredSize.Width >= constraint.Width)
        {
            for (var i = childList.Count - 1; i >= 0; i--)
            {
                childwidth = 0.0;
                var focusedChild = childList[i];
                var child = focusedChild.Child;
                reducedWidth = focusedChild.MaxDesiredWidth;
                if (child is PopupGroupBox)
                {
                    // A PopupGroupBox is offered only its minimum, so after its margins are
                    // removed its own MeasureOverride sees a width at or below MinWidth and
                    // collapses. Other children get the room left after the rest of the row, but
                    // never less than their minimum.
                    childwidth = focusedChild.MinDesiredWidth;
                }
                else
                {
                    // With a constraint of 300 and a total of 400, a last child with natural width
                    // 150 and minimum 40 is offered max(300 - 250, 40) = 50. If it reports 50, the
                    // total becomes 300.
                    childwidth = System.Math.Max(constraint.Width - (desiredSize.Width - reducedWidth), focusedChild.MinDesiredWidth);
                }

                child.Measure(new Size(childwidth, child.DesiredSize.Height));
                desiredSize.Height = System.Math.Max(desiredSize.Height, child.DesiredSize.Height);
                desiredSize.Width = desiredSize.Width - reducedWidth + child.DesiredSize.Width;
                // Stops at the first child that makes the row fit, so children further left keep
                // their natural widths.
                if (desiredSize.Width <= constraint.Width)
                    break;
            }
        }
        return desiredSize;
    }

    private static double GetMinWidth(FrameworkElement child)
    {
        return child.MinWidth + child.Margin.Right + child.Margin.Left;
    }

    private Size MeasureForInfiniteSize(Size constraint, out List<ChildProperty> childPropertyList)
    {
        var desiredSize = new Size(0.0, 0.0);
        var infiniteConstraint = new Size(double.PositiveInfinity, constraint.Width);
        childPropertyList = new List<ChildProperty>();
        double totalMinWidth = 0.0;
        foreach (var item in InternalChildren)
        {
            if (item != null && item is FrameworkElement)
            {
                var child = item as FrameworkElement;

                child.Measure(infiniteConstraint);
                desiredSize.Height = System.Math.Max(desiredSize.Height, child.DesiredSize.Height);
                desiredSize.Width = desiredSize.Width + child.DesiredSize.Width;
                var minWidth = GetMinWidth(child);
                totalMinWidth += minWidth;
                childPropertyList.Add(new ChildProperty(child, minWidth, child.DesiredSize.Width));
            }
        }

        // Setting MinWidth here clamps the panel's own measured size to at least the sum of its
        // children's minimums.
        MinWidth = totalMinWidth;
        return desiredSize;
    }

    private sealed class ChildProperty
    {
        public ChildProperty(FrameworkElement child, double minDesiredWidth, double maxDesiredWidth)
        {
            Child = child;
            MinDesiredWidth = minDesiredWidth;
            MaxDesiredWidth = maxDesiredWidth;
        }

        public double MinDesiredWidth { get; private set; }

        public double MaxDesiredWidth { get; private set; }

        public FrameworkElement Child { get; private set; }
    }
}
} //end namespace
