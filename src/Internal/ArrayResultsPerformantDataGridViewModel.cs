using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Shows array results in a grid built for large row counts: each attribute becomes one column
    /// with its name as the column header, and row k holds element k of every attribute. Rows are
    /// replaced only where their values changed, so a virtualizing grid redraws just those rows.
    /// </summary>
    internal sealed class ArrayResultsPerformantDataGridViewModel : BaseViewModel
    {
        public ArrayResultsPerformantDataGridViewModel(string tableName, IEnumerable<IArrayViewModelAttribute> viewModelAttributes, ICollection<IViewModelAttributeActionList> additionalActionLists)
        {
            TableName = tableName;
            ArrayViewModelAttributes = viewModelAttributes.ToList();
            ColumnHeaders = ArrayViewModelAttributes.Select(x => x.Name).ToList();
            Rows = new ObservableCollection<string[]>();

            // Every attribute refreshes the rows when it changes. The action list goes to the
            // caller's collection, which registers it for the life of this view model.
            IViewModelAttributeActionList viewModelAttributeActionList = AttributeActionListFactory.CreateViewModelAttributeActionList(NotifyPropertyChanged);
            foreach (var attribute in ArrayViewModelAttributes)
            {
                viewModelAttributeActionList.Add(attribute, UpdateRows);
            }
            additionalActionLists.Add(viewModelAttributeActionList);

            // The rows are filled once here so the grid is not empty before any attribute reports
            // a change.
            UpdateRows();
        }

        public string TableName { get; }

        public bool HasTableName => !string.IsNullOrEmpty(TableName);

        public IReadOnlyList<IArrayViewModelAttribute> ArrayViewModelAttributes { get; }

        public IReadOnlyList<string> ColumnHeaders { get; }

        /// <summary>
        /// One array per row, holding one formatted value per column. Shorter attributes leave
        /// empty strings at the end of their column.
        /// </summary>
        public ObservableCollection<string[]> Rows { get; }

        private void UpdateRows()
        {
            string[][] columns = ArrayViewModelAttributes.Select(x => x.FormattedValueWithUnits).ToArray();
            int rowCount = columns.Length == 0 ? 0 : columns.Max(x => x.Length);

            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                var row = columns.Select(column => rowIndex < column.Length ? column[rowIndex] : string.Empty).ToArray();
                if (rowIndex >= Rows.Count)
                {
                    Rows.Add(row);
                }
                else if (!Rows[rowIndex].SequenceEqual(row))
                {
                    Rows[rowIndex] = row;
                }
            }

            // Surplus rows are removed from the end, so a shorter result keeps its first rows.
            while (Rows.Count > rowCount)
            {
                Rows.RemoveAt(Rows.Count - 1);
            }
        }
    }
}
