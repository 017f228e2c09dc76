using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls.Tables.Model;
using NationalInstruments.Core;
using NationalInstruments.DataInfrastructure.Converters;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Document.Design;
using NationalInstruments.InstrumentFramework.Plugin;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Representation of a table row.
    /// It manages the translation between the attributes, its attributes attribute managers
    /// and the coresponding columns represented in the UI. The user can only interact through the UI with UI columns.
    /// No direct interaction is available with the attributes attribute managers.
    /// </summary>
    internal sealed class TableRowContent : ViewModelBase, IRowContent
    {
        private readonly Dictionary<IDataColumn, object> _values;
        private readonly Dictionary<IDataColumn, IViewModelAttribute> _instrumentAttributeForDataColumn = new Dictionary<IDataColumn, IViewModelAttribute>();
        private readonly IAttribute _groupByAttribute;
        /// <summary>
        /// _groupByAttribute is still null while CreateAndSetRowContent runs, so GroupByAttribute
        /// is set only for an attribute whose first model attribute is null.
        /// </summary>
        public TableRowContent(ITableRowViewModel tableRowViewModel, TableDataSource dataSource)
        {
            _values = new Dictionary<IDataColumn, object>();
            ViewModelAttributes = new List<IViewModelAttribute>();

            TableRowViewModel = tableRowViewModel;
            DataSource = dataSource;

            CreateAndSetRowContent(tableRowViewModel.ViewModelAttributeCollection);
            _groupByAttribute = null;
        }

        public ITableRowViewModel TableRowViewModel { get; internal set; }

        #region IRowContent Implementation

        /// <summary>
        /// Holds the values for each data column in the data source.
        /// </summary>
        public IReadOnlyDictionary<IDataColumn, object> Values { get { return _values; } }

        /// <summary>
        /// Holds the ViewModelAttribute action lists of the row.
        /// </summary>
        public IEnumerable<IViewModelAttributeActionList> ViewModelAttributeActionLists { get; set; }

        /// <summary>
        /// True if the row is locked.
        /// </summary>
        public bool IsLocked { get; set; }
        #endregion

        #region IDataExtensions Implementation
        public IEnumerable<IMessage<IRowContent>> Messages
        {
            get { return new Message<IRowContent>[] { }; }
        }

        public IEnumerable<object> AvailableValues(IDataColumn column)
        {
            IViewModelAttribute attribute;
            if (!_instrumentAttributeForDataColumn.TryGetValue(column, out attribute))
            {
                // Columns with no attribute, or with a non-enum attribute, have no choices. Enum
                // attributes list only enabled values, as strings.
                return Enumerable.Empty<string>();
            }

            if (!(attribute is IEnumViewModelAttribute enumAttribute))
            {
                return Enumerable.Empty<string>();
            }

            var availableValues = new List<string>();
            foreach (var enumInfo in enumAttribute.SupportedValuesAndInformation)
            {
                if (enumInfo.Enabled)
                {
                    availableValues.Add(enumInfo.ValueAsString);
                }
            }
            return availableValues;
        }

        /// <summary>
        /// This data entry event is raised when the user modifies a cell in the row.
        /// This event updates the local values with the updated information.
        /// </summary>
        /// <param name="column">Target column.</param>
        /// <param name="newValue">New cell value.</param>
        public bool SetValue(IDataColumn column, object newValue)
        {
            // Only writable columns that belong to this row are written. The value goes to the
            // attribute, not to _values; the cell changes later through RefreshAttributeValue.
            if (!column.IsReadOnly && IsSet(column))
            {
                var attribute = _instrumentAttributeForDataColumn[column];
                if (newValue is string enumText && attribute.ValueType.IsEnum)
                {
                    // Enum choices from AvailableValues arrive as strings and are parsed to the enum type.
                    attribute.CurrentValueAsObject = Enum.Parse(attribute.ValueType, enumText);
                }
                else if (newValue is IConvertible)
                {
                    // Other IConvertible values are converted to the attribute's value type;
                    // Convert.ChangeType throws when the text does not parse.
                    attribute.CurrentValueAsObject = Convert.ChangeType(newValue, attribute.ValueType);
                }
                else
                {
                    attribute.CurrentValueAsObject = newValue;
                }
                return true;
            }
            return false;
        }

        public object GetValue(IDataColumn column)
        {
            if (_values.TryGetValue(column, out var obj))
            {
                if (obj is ITableDataNumericValue number)
                {
                    // Numeric values are wrapped in a new object on each read, so the table cannot
                    // change the stored value.
                    return new TableDataMockNumericValue(number);
                }
                return obj;
            }

            return null;
        }

        public object GetDefaultValue(IDataColumn column)
        {
            if (_values.TryGetValue(column, out var obj))
            {
                if (obj is ITableDataNumericValue number)
                {
                    var value = new TableDataMockNumericValue(number);
                    // The default value is built from the stored numeric value, with its value set
                    // to its own default.
                    value.TableDataNumericValue = value.TableDataNumericDefaultValue;
                    return value;
                }
            }

            return column.DefaultValue;
        }

        public bool IsSet(IDataColumn column)
        {
            return Values.ContainsKey(column);
        }

        public bool IsEditable(IDataColumn column)
        {
            return true;
        }
        #endregion

        #region Internal Properties

        internal TableDataSource DataSource { get; private set; }
        internal List<IViewModelAttribute> ViewModelAttributes { get; private set; }

        internal IViewModelAttribute GroupByAttribute { get; private set; }
        #endregion
        #region Internal Methods

        // Don't want to iterate through the IViewModelAttributeCollection and resetting all of the rows
        // But due to the fact that the actionList will be destroyed once results are remade, then we need to destroy and rebuild all
        // of the TableRowContent piecemeal, and I don't currently see an easy way to get around this.
        internal IEnumerable<IDataColumn> ResetTableRowContent()
        {
            _instrumentAttributeForDataColumn.Clear();
            ViewModelAttributes.Clear();
            _values.Clear();
            return CreateAndSetRowContent(TableRowViewModel.ViewModelAttributeCollection);
        }

        internal void SetValueInternal(IDataColumn column, object newValue)
        {
            if (_values[column] != newValue)
            {
                _values[column] = newValue;
            }
        }

        internal void RefreshAttributeValue(IViewModelAttribute attribute)
        {
            // Unavailable attributes keep their last cell value.
            if (!attribute.Available)
            {
                return;
            }

            // When no column maps to the attribute, the key is null and the indexer throws.
            var column = _instrumentAttributeForDataColumn.FirstOrDefault(x => x.Value == attribute).Key;
            SetValueInternal(column, attribute.CurrentValueAsObject);
        }
        #endregion
        #region Private Methods
        private List<IDataColumn> CreateAndSetRowContent(IEnumerable<IViewModelAttribute> attributeList)
        {
            var allColumns = new List<IDataColumn>();
            // Attributes hidden from the table are skipped, and so are whole groups with their
            // children.
            foreach (var viewModelAttribute in attributeList.Where(a => a.ShowInTable))
            {
                if (viewModelAttribute is IGroupViewModelAttribute groupViewModelAttribute)
                {
                    var groupColumns = CreateAndSetRowContent(groupViewModelAttribute.Children);
                    allColumns.AddRange(groupColumns);
                }
                else
                {
                    var columnCreated = false;
                    var column = DataSource.ColumnManager.GetColumn(viewModelAttribute, out columnCreated);
                    // Only columns that did not exist before are returned, so the caller adds each
                    // new column to the data source once.
                    if (columnCreated)
                    {
                        allColumns.Add(column);
                    }

                    // Unavailable value-type attributes show the type's default, for example 0 for
                    // a double, instead of reading their current value.
                    var initialValue = viewModelAttribute.ValueType.IsValueType && !viewModelAttribute.Available
                      ? Activator.CreateInstance(viewModelAttribute.ValueType)
                      : viewModelAttribute.CurrentValueAsObject;
                    _values.Add(column, initialValue);
                    _instrumentAttributeForDataColumn.Add(column, viewModelAttribute);
                    ViewModelAttributes.Add(viewModelAttribute);

                    // First throws if an attribute has no model attributes.
                    var innerAttribute = viewModelAttribute.GetModelAttributes().First();
                    if (innerAttribute == _groupByAttribute)
                    {
                        GroupByAttribute = viewModelAttribute;
                    }
                }
            }

            return allColumns;
        }

        #endregion
    }
}
