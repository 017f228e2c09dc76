/*
 * Generates a WPF data grid's text columns from the view model, with one star-width column per
 * entry in ArrayViewModelAttributes. Each column shows the CellValue of the row item at that
 * column's index.
 */
using System;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
  internal partial class ArrayResultsDataGrid : UserControl
  {
    private readonly ArrayResultsViewModel _viewModel;

    public ArrayResultsDataGrid(ArrayResultsViewModel viewModel)
    {
      InitializeComponent();
      DataContext = viewModel;
      _viewModel = viewModel;
      GenerateColumns();
    }

    private void GenerateColumns()
    {
      var maximumColumnCount = CalculateMaximumColumnCount();

      // Only missing columns are added, starting at the current count. With 2 existing columns and
      // 5 attributes, columns 2, 3 and 4 are added, bound to "[2].CellValue" through
      // "[4].CellValue".
      for (var i = DataGrid.Columns.Count; i < maximumColumnCount; i++)
      {
        var bindingPath = String.Format("[{0}].{1}", i, "CellValue");
        var binding = new System.Windows.Data.Binding(bindingPath);
        DataGrid.Columns.Add(new DataGridTextColumn { Binding = binding, Width = new DataGridLength(1.0, DataGridLengthUnitType.Star) });
      }

      // Surplus columns are removed from the end, so the lower-index columns keep their bindings.
      while (DataGrid.Columns.Count > maximumColumnCount)
      {
        DataGrid.Columns.RemoveAt(DataGrid.Columns.Count - 1);
      }
    }

    private int CalculateMaximumColumnCount()
    {
      return _viewModel.ArrayViewModelAttributes.Count;
    }
  }
}
