using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for ArrayResultsPerformantDataGrid.xaml
    /// </summary>
    internal partial class ArrayResultsPerformantDataGrid : UserControl
    {
        public ArrayResultsPerformantDataGrid(ArrayResultsPerformantDataGridViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            GenerateColumns(viewModel);
        }

        /// <summary>
        /// Column i shows element i of each row array, e.g. "[2]" for the third column, under the
        /// name of its attribute.
        /// </summary>
        private void GenerateColumns(ArrayResultsPerformantDataGridViewModel viewModel)
        {
            for (var i = 0; i < viewModel.ColumnHeaders.Count; i++)
            {
                var binding = new Binding(String.Format("[{0}]", i));
                DataGrid.Columns.Add(new DataGridTextColumn { Header = viewModel.ColumnHeaders[i], Binding = binding, Width = new DataGridLength(1.0, DataGridLengthUnitType.Star) });
            }
        }
    }
}
