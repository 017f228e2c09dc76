/*
 * Lays out its content in a square when IsSquareShape is set, and otherwise behaves as a plain
 * ContentControl. Measuring fits the content into a square of the shorter available side and
 * reports a square of the content's shorter desired side. Arranging then sizes the first visual
 * child to a square whose side is chosen from the bounds and the child's desired size.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
    public class SquareControl : ContentControl
    {
        /// <summary>
        /// Registered with AffectsMeasure, so toggling it re-runs MeasureOverride and the square
        /// layout takes effect at once.
        /// </summary>
        public static readonly DependencyProperty IsSquareShapeProperty =
            DependencyProperty.Register(
                "IsSquareShape",
                typeof(bool),
                typeof(SquareControl),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public bool IsSquareShape
        {
            get => (bool)GetValue(IsSquareShapeProperty);
            set => SetValue(IsSquareShapeProperty, value);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            if (!IsSquareShape)
            {
                return base.MeasureOverride(availableSize);
            }

            // Example: 300x200 available gives a 200x200 measure constraint, and content desiring
            // 180x150 then yields a reported size of 150x150.
            var size = GetMinSquareSize(availableSize);
            var renderSize = base.MeasureOverride(size);

            return GetMinSquareSize(renderSize);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (!IsSquareShape)
            {
                return base.ArrangeOverride(arrangeBounds);
            }

            Size arrangeSize;

            try
            {
                if (VisualChildrenCount > 0)
                {
                    UIElement firstChild = (UIElement)GetVisualChild(0);
                    double minWidth = Math.Min(arrangeBounds.Width, arrangeBounds.Height);
                    if (firstChild != null)
                    {
                        double maxWidth = Math.Max(firstChild.DesiredSize.Height, firstChild.DesiredSize.Width);
                        // The side is the larger of the shorter bound and the child's larger
                        // desired dimension, so bounds of 300x200 with a child desiring 150x120
                        // arrange the child at 200x200 from the origin.
                        double side = Math.Max(minWidth, maxWidth);
                        arrangeSize = new Size(side, side);
                        firstChild.Arrange(new Rect(arrangeSize));
                    }
                    else
                    {
                        arrangeSize = arrangeBounds;
                    }
                }
                else
                {
                    arrangeSize = arrangeBounds;
                }
            }
            catch
            {
                // Any exception while arranging falls back to reporting the full bounds.
                arrangeSize = arrangeBounds;
            }

            return arrangeSize;
        }

        private static Size GetMinSquareSize(Size size)
        {
            double minSquare = Math.Min(size.Width, size.Height);
            return new Size(minSquare, minSquare);
        }
    }
}
