// Stand-in for the host control library's array viewer.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.InstrumentFramework.Controls.Primitives;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Shows the elements of an array. The container of each element carries the <see cref="ArrayIndexData"/> of
    /// that element, and the viewer itself the one of the place past the last element, for the commands of the
    /// element templates.
    /// </summary>
    public class ArrayViewer : ItemsControl
    {
        /// <summary>
        /// Identifies the IndexData attached property, which the elements inside a container inherit.
        /// </summary>
        public static readonly DependencyProperty IndexDataProperty =
            DependencyProperty.RegisterAttached("IndexData", typeof(ArrayIndexData), typeof(ArrayViewer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Gets the reference to the array element that <paramref name="element"/> shows.
        /// </summary>
        public static ArrayIndexData GetIndexData(DependencyObject element)
        {
            return (ArrayIndexData)element.GetValue(IndexDataProperty);
        }

        /// <summary>
        /// Sets the reference to the array element that <paramref name="element"/> shows.
        /// </summary>
        public static void SetIndexData(DependencyObject element, ArrayIndexData value)
        {
            element.SetValue(IndexDataProperty, value);
        }

        /// <inheritdoc />
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            SetIndexData(element, new ArrayIndexData(this.ItemContainerGenerator.IndexFromContainer(element)));
        }

        /// <inheritdoc />
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            SetIndexData(this, new ArrayIndexData(this.Items.Count));
        }
    }
}
