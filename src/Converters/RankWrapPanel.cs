using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
    /// <summary>
    /// https://stackoverflow.com/questions/35237235/is-there-a-xaml-equivalent-to-grid-that-uses-more-than-two-columns-based-on-te
    /// </summary>
    public class RankWrapPanel : Panel
    {
        /// <summary>
        /// Per-child width range used when packing rows: the minimum decides how many children fit
        /// in a row, the maximum caps how far a child is stretched.
        /// </summary>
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

        /// <summary>
        /// Registered under the name "MinContentWidth"; 130 is the fallback minimum width for a
        /// resizable child that has no inner Panel to supply its own MinWidth.
        /// </summary>
        public static readonly DependencyProperty DefaultMinContentWidthProperty
            = DependencyProperty.Register(
            "MinContentWidth",
            typeof(double),
            typeof(RankWrapPanel),
            new FrameworkPropertyMetadata(130.0,
            FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Attached to each child; when false the child never shrinks below its desired width, so
        /// its minimum equals its maximum.
        /// </summary>
        public static readonly DependencyProperty IsResizeAllowedProperty
            = DependencyProperty.RegisterAttached("IsResizeAllowed",
                typeof(bool),
                typeof(RankWrapPanel),
                 new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static bool GetIsResizeAllowed(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsResizeAllowedProperty);
        }

        public static void SetIsResizeAllowed(DependencyObject obj, bool value)
        {
            obj.SetValue(IsResizeAllowedProperty, value);
        }

        public void SetDefaultMinContentWidth(double value)
        {
            SetValue(DefaultMinContentWidthProperty, value);
        }

        public double GetDefaultMinContentWidth()
        {
            return (double)GetValue(DefaultMinContentWidthProperty);
        }

        /// <summary>
        /// Measures every child unconstrained, derives a width range per child, groups children
        /// into rows by minimum width, then re-measures them to share out each row's spare width.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            Size panelSize = new Size(0, 0);
            List<ChildProperty> childPropertyList = new List<ChildProperty>();
            List<FrameworkElement> frameworkElementChildList = GetFrameworkElementChild();

            for (int i = 0, uiElementCount = frameworkElementChildList.Count; i < uiElementCount; i++)
            {
                FrameworkElement uiElement = frameworkElementChildList[i];

                if (uiElement != null)
                {
                    // Measuring with infinite space yields each child's natural width, which
                    // becomes its maximum width.
                    uiElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity)); // we only have to know the preferred of our flowing content lets say with "infinity" space.
                    panelSize.Width += uiElement.DesiredSize.Width;
                    panelSize.Height = Math.Max(panelSize.Height, uiElement.DesiredSize.Height); // we need the height of our wrapped content later, think of it as a one line textbox.

                    double minWidth;
                    if (GetIsResizeAllowed(uiElement))
                    {
                        var childOfPanel = GetChildOfPanel(uiElement);
                        // A resizable child with an inner Panel uses that panel's MinWidth;
                        // otherwise it may shrink to 130 but never below what it needs, e.g.
                        // desired 90 gives minimum 90, desired 200 gives minimum 130.
                        minWidth = childOfPanel != null ? childOfPanel.MinWidth : Math.Min(uiElement.DesiredSize.Width, GetDefaultMinContentWidth());
                    }
                    else
                    {
                        minWidth = uiElement.DesiredSize.Width;
                    }
                    childPropertyList.Add(new ChildProperty(uiElement, minWidth, uiElement.DesiredSize.Width));
                }
            }

            // Rows are computed on minimum widths, so a row can hold more children than their
            // desired widths would allow.
            List<int> childInRow = GetChildInRow(childPropertyList, constraint);
            FitRemainingWidth(childPropertyList, constraint, childInRow);
            // The size reported is built from the DesiredSize values left by the second measure
            // pass, not from the running total above.
            return GetPanelSize(constraint);
        }

        /// <summary>
        /// Places children left to right using their final desired sizes and starts a new row when
        /// the next child would pass the right edge; row height is the tallest child so far in that
        /// row.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double locX = 0; //indicated the current x position for arranging content
            double locY = 0; //indicated the current y position for arranging content
            double biggestHeight = 0;
            List<FrameworkElement> frameworkElementChildList = GetFrameworkElementChild();
            // The last child is stretched to the right edge of its row instead of keeping its
            // desired width.
            var lastChild = frameworkElementChildList.LastOrDefault();

            foreach (FrameworkElement child in frameworkElementChildList)
            {
                // This wrap test must agree with the one in GetPanelSize, or arranged rows differ
                // from the measured height.
                if (locX + child.DesiredSize.Width > finalSize.Width) // is there enough space in the current row?
                {
                    locY += biggestHeight;
                    locX = 0;
                    biggestHeight = 0;
                    ArrangeChild(child, ref locX, ref locY, finalSize, child == lastChild);
                }
                else
                {
                    ArrangeChild(child, ref locX, ref locY, finalSize, child == lastChild);
                }
                biggestHeight = Math.Max(child.DesiredSize.Height, biggestHeight); // remember the biggest height needed so far for the current row.
            }
            return base.ArrangeOverride(finalSize);
        }

        // I only want resize for a child, which use a panel as child, because only in this case I know the MinWidth.
        private static Panel GetChildOfPanel(DependencyObject depObj)
        {
            if (depObj is null)
            {
                return null;
            }

            // Depth-first search of the visual tree; the first Panel found at any depth is
            // returned, so the result depends on child order.
            int childrenCount = VisualTreeHelper.GetChildrenCount(depObj);
            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                Panel panel = (child as Panel) ?? GetChildOfPanel(child);

                if (panel != null)
                {
                    return panel;
                }
            }
            return null;
        }

        private List<FrameworkElement> GetFrameworkElementChild()
        {
            var result = new List<FrameworkElement>();
            foreach (UIElement element in InternalChildren)
            {
                if (element != null && element is FrameworkElement frameworkElement)
                {
                    result.Add(frameworkElement);
                }
            }
            return result;
        }

        /// <summary>
        /// Only non-last children advance locX, since nothing follows the last child.
        /// </summary>
        private void ArrangeChild(FrameworkElement child, ref double locX, ref double locY, Size finalSize, bool isLastChild)
        {
            if (isLastChild)
            {
                child.Arrange(new Rect(locX, locY, finalSize.Width - locX, child.DesiredSize.Height));
            }
            else
            {
                child.Arrange(new Rect(locX, locY, child.DesiredSize.Width, child.DesiredSize.Height));
                locX += child.DesiredSize.Width; // set X to the begin of the next column
            }
        }

        /// <summary>
        /// Returns the number of children in each row, in order; the counts add up to the number of
        /// children measured.
        /// </summary>
        private List<int> GetChildInRow(List<ChildProperty> childPropertyList, Size constraint)
        {                                                                 // we try to bring in as much children in one row as possible
            double widthTemp = 0;                                          // like this we could calculate how the remaining width can be stretches across the childrens.
            int childCountInRow = 0;
            var result = new List<int>(Children.Count);

            foreach (ChildProperty childProperty in childPropertyList)
            {
                double minDesiredWidth = childProperty.MinDesiredWidth;

                if (widthTemp + minDesiredWidth > constraint.Width)
                {
                    // A child wider than the constraint on its own still takes a row by itself
                    // rather than producing an empty row.
                    if (widthTemp == 0) // if our current width of the available child width is too small, still bring it in until it wraps again.
                    {
                        childCountInRow = 1;
                        widthTemp = minDesiredWidth;
                    }
                    else
                    {
                        result.Add(childCountInRow);
                        widthTemp = minDesiredWidth; // we could not add any more children in this row, start in new row
                        childCountInRow = 1;
                    }
                }
                else
                {
                    childCountInRow++;
                    widthTemp += minDesiredWidth;
                }
            }

            // With no children an empty list is returned, so no zero-length row is reported.
            if (Children.Count > 0)
            {
                result.Add(childCountInRow);
            }
            return result;
        }

        // Calculate the width of how much width the rows need in total
        private double GetRangeTotalWidth(List<ChildProperty> childPropertyList, int count, int startingIndex)
        {
            double width = 0;
            for (int i = 0; i < count; i++)
            {
                width += childPropertyList[startingIndex].MinDesiredWidth;
                startingIndex++;
            }
            return width;
        }

        /// <summary>
        /// Spare row width, constraint minus the sum of minimums, goes to children left to right,
        /// each taking up to its maximum. Example: constraint 400, minimums 130 and 130, maximums
        /// 200 and 300: spare 140, the first child takes 70 and is not re-measured, leaving 70, and
        /// the second is measured at 200 and the remainder set to 0.
        /// </summary>
        private void FitRemainingWidth(List<ChildProperty> childPropertyList, Size constraint, List<int> childInRow)
        {
            int startingIndex = 0;

            foreach (int childCountInRow in childInRow)
            {
                double totalWidth = 0; // needed by children minWidth
                double remainingWidth = 0;

                totalWidth = GetRangeTotalWidth(childPropertyList, childCountInRow, startingIndex);

                remainingWidth = constraint.Width - totalWidth; // calculate the remaining space we could stretch

                for (int i = 0; i < childCountInRow; i++)
                {
                    FrameworkElement child = childPropertyList[startingIndex].Child;

                    // does our remaining width fit for this child in this row?
                    if (remainingWidth + childPropertyList[startingIndex].MinDesiredWidth <= childPropertyList[startingIndex].MaxDesiredWidth)
                    {
                        child.Measure(new Size(remainingWidth + childPropertyList[startingIndex].MinDesiredWidth, constraint.Height));
                        remainingWidth = 0; // nothing to dissolve any more!
                    }

                    else
                    {
                        remainingWidth = remainingWidth + childPropertyList[startingIndex].MinDesiredWidth - childPropertyList[startingIndex].MaxDesiredWidth; // try to dissolve this amount to the next children
                    }

                    startingIndex++;
                }
            }
        }

        /// <summary>
        /// Rebuilds rows from the current DesiredSize values with the same wrap test used in
        /// ArrangeOverride and returns the widest row and the sum of row heights.
        /// </summary>
        private Size GetPanelSize(Size constraint)
        {
            List<FrameworkElement> frameworkElementChildList = GetFrameworkElementChild();
            Size rowSize = new Size(0, 0);
            Size panelSize = new Size();

            foreach (FrameworkElement child in frameworkElementChildList)
            {
                if (child != null)
                {
                    // if the current row width is that wide that we have to wrap the wrap the child to next row
                    // do not set the new Size here, first we have to "close" this row
                    if (rowSize.Width + child.DesiredSize.Width > constraint.Width)
                    {
                        panelSize.Width = Math.Max(rowSize.Width, panelSize.Width);
                        panelSize.Height += rowSize.Height;
                        rowSize = child.DesiredSize;

                        if (child.DesiredSize.Width > constraint.Width) // should not happen with the new logic, but do not delete it, it is needed when using non resizeable children
                        {
                            panelSize.Width = Math.Max(panelSize.Width, child.DesiredSize.Width);
                            panelSize.Height += child.DesiredSize.Height;
                            rowSize = new Size(0, 0);
                        }
                    }
                    else
                    {
                        //set the panel Size later, because the width of can change when the next child needs to be rapped to another row.
                        rowSize.Height = Math.Max(rowSize.Height, child.DesiredSize.Height);
                        rowSize.Width += child.DesiredSize.Width;
                    }
                }
            }
            // Closes the last open row, which the loop never adds to the total.
            panelSize.Width = Math.Max(panelSize.Width, rowSize.Width);
            panelSize.Height += rowSize.Height;
            return panelSize;
        }
    }
}
