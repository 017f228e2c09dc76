#nullable enable

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using DataGrid = NationalInstruments.Controls.Shell.DataGrid;

    /// <summary>
    /// An implementation of DataGrid that dynamically generates DataGridColumns based upon a provided list of entries.
    /// </summary>
    internal sealed class DynamicDataGrid : DataGrid
    {
        /// <summary>
        /// The DependencyProperty as the backing store for ColumnHeaders.
        /// </summary>
        public static readonly DependencyProperty ColumnHeadersProperty = DependencyProperty.Register(nameof(ColumnHeaders), typeof(ObservableCollection<ResultsTableViewModelAttribute>), typeof(DynamicDataGrid), new PropertyMetadata(null, OnColumnHeadersChanged));

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicDataGrid"/> class.
        /// </summary>
        public DynamicDataGrid()
        {
            // Only the columns generated from ColumnHeaders are shown.
            AutoGenerateColumns = false;
            // The handler is removed on Unloaded and attached again on Loaded.
            LoadingRow += DynamicDataGridLoadingRow;
            Loaded += DynamicDataGrid_Loaded;
            Unloaded += DynamicDataGrid_Unloaded;
        }

        /// <summary>
        /// Gets or sets the collection of ResultsTableViewModelAttributes to display.
        /// </summary>
        [Bindable(true)]
        [Category("Content")]
        public ObservableCollection<ResultsTableViewModelAttribute> ColumnHeaders
        {
            get => (ObservableCollection<ResultsTableViewModelAttribute>)GetValue(ColumnHeadersProperty);
            set => SetValue(ColumnHeadersProperty, value);
        }

        private static void OnColumnHeadersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((DynamicDataGrid)d).OnColumnHeadersChanged();

        /// <summary>
        /// Each row's DataContext must be a ResultsTableRowData with at least one attribute, or
        /// this throws.
        /// </summary>
        private void DynamicDataGridLoadingRow(object? sender, DataGridRowEventArgs e)
        {
            var rowResult = e.Row.DataContext as ResultsTableRowData;

            // Set Row Header to show the name of what the device thinks this result meant.
            e.Row.Header = rowResult!.RowAttributes.First().Name;
        }

        /// <summary>
        /// Existing columns are cleared before the new set is generated. Column i binds to
        /// RowAttributes[i], which means every row must list its
        /// attributes in header order.
        /// </summary>
        private void GenerateColumns()
        {
            Columns.Clear();
            if (ColumnHeaders == null)
            {
                return;
            }

            // capture the tuple, so the binding can later reference this value
            foreach (var columnHeader in ColumnHeaders.Select((x, i) => new { Name = x.Name, Index = i }).ToArray())
            {
                var binding = new Binding($"RowAttributes[{columnHeader.Index}].Value");
                Columns.Add(new DataGridTextColumn { Header = columnHeader.Name, Binding = binding, Width = new DataGridLength(1, DataGridLengthUnitType.Auto) });
            }
        }

        private void OnColumnHeadersChanged()
        {
            GenerateColumns();
        }

        private void DynamicDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingRow -= DynamicDataGridLoadingRow;
            LoadingRow += DynamicDataGridLoadingRow;
        }

        private void DynamicDataGrid_Unloaded(object sender, RoutedEventArgs e) => LoadingRow -= DynamicDataGridLoadingRow;
    }
}
