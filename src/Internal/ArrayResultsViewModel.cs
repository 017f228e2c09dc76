/*
 * Shows a set of array attributes as a table with one column per attribute and one row per array
 * index, with the attribute names as the first row. The constructor puts every attribute into a
 * new action list with CreateTableValues as its action, then adds that list to the caller's
 * collection. A change to any of those attributes therefore rebuilds the whole table. Each rebuild
 * transposes the per-attribute value arrays and writes the result into TableValues.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ArrayResultsViewModel : BaseViewModel
    {
        public ArrayResultsViewModel(string tableName, IEnumerable<IArrayViewModelAttribute> viewModelAttributes, ICollection<IViewModelAttributeActionList> additionalActionLists)
        {
            TableName = tableName;
            ArrayViewModelAttributes = new ObservableCollection<IArrayViewModelAttribute>();
            ArrayViewModelAttributes.AddRange(viewModelAttributes);

            IViewModelAttributeActionList viewModelAttributeActionList = AttributeActionListFactory.CreateViewModelAttributeActionList(NotifyPropertyChanged);
            foreach (var attribute in ArrayViewModelAttributes)
            {
                viewModelAttributeActionList.Add(attribute, CreateTableValues);
            }
            additionalActionLists.Add(viewModelAttributeActionList);

            // TableValues must exist before the first CreateTableValues call, because that call
            // writes into it.
            TableValues = new ObservableCollection<ObservableCollection<NotifyCellChanges<string>>>();
            CreateTableValues();
        }

        public string TableName { get; }

        public Visibility TableNameVisibility => string.IsNullOrEmpty(TableName) ? Visibility.Collapsed : Visibility.Visible;

        public ObservableCollection<IArrayViewModelAttribute> ArrayViewModelAttributes { get; private set; }

        public ObservableCollection<ObservableCollection<NotifyCellChanges<string>>> TableValues { get; }

        private static string[][] Transpose(string[] header, string[][] array)
        {
            int maxLen = array.Max(x => x.Length);
            int count = array.Length;
            // The extra row holds the header. For example, attributes with 3 and 1 values give 4
            // rows: the header, then [a1,b1], [a2,""], [a3,""], with shorter arrays padded by
            // empty strings.
            string[][] producedArray = new string[maxLen + 1][];
            producedArray[0] = header;
            for (int x = 0; x < maxLen; x++)
            {
                string[] innerArray = new string[count];
                for (int i = 0; i < count; i++)
                {
                    innerArray[i] = x < array[i].Length ? array[i][x] : string.Empty;
                }
                producedArray[x + 1] = innerArray;
            }

            return producedArray;
        }

        private void CreateTableValues()
        {
            string[] columnHeaders = ArrayViewModelAttributes.Select(x => x.Name).ToArray(); // would prefer columnGroupingName but we would need user specified names
            string[][] values = ArrayViewModelAttributes.Select(x => x.FormattedValueWithUnits).ToArray();
            // SetValues resizes the existing rows and reuses their cells, so bound cells get new
            // values instead of being replaced.
            NotifyCellChanges<string>.SetValues(TableValues, Transpose(columnHeaders, values));
        }
    }
}
