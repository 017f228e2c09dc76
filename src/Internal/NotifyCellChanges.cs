using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Class to store the value for a ResultsTableView instance cell.
    /// </summary>
    /// <typeparam name="T">The result value type.</typeparam>
    internal sealed class NotifyCellChanges<T> : DependencyObject
    {
        /// <summary>
        /// The DependencyProperty as the backing store for CellValue.
        /// </summary>
        public static readonly DependencyProperty CellValueProperty = DependencyProperty.Register(nameof(CellValue), typeof(T), typeof(NotifyCellChanges<T>), new PropertyMetadata(default(T)));

        /// <summary>
        /// Gets the cell value.
        /// </summary>
        /// <value>The cell value.</value>
        public T CellValue
        {
            get => (T)GetValue(CellValueProperty);
            private set => SetValue(CellValueProperty, value);
        }

        /// <summary>
        /// Assigns the values to the source given in the input array.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="data">The data.</param>
        public static void SetValues(ObservableCollection<ObservableCollection<NotifyCellChanges<T>>> source, T[][] data)
        {
            Resize(source, data.Length);
            for (int i = 0; i < data.Length; i++)
            {
                Resize(source[i], data[i].Length);
                for (int j = 0; j < data[i].Length; j++)
                {
                    source[i][j].CellValue = data[i][j];
                }
            }
        }

        /// <summary>
        /// Resizes the specified list.
        /// </summary>
        /// <typeparam name="V">list type.</typeparam>
        /// <param name="list">The list.</param>
        /// <param name="targetsize">The targetsize.</param>
        private static void Resize<V>(IList<V> list, int targetsize) where V : new()
        {
            while (list.Count < targetsize)
            {
                list.Add(new V());
            }

            while (list.Count > targetsize)
            {
                // Removing at targetsize always takes the first surplus item, so a loop over
                // indexes is not needed.
                list.RemoveAt(targetsize);
            }
        }
    }
}
