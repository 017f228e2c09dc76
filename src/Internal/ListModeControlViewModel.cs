/*
 * Shows a set of double-array instrument attributes as columns of an editable grid, with one row
 * per array index. The constructor creates one view-model attribute per column parameter set and
 * registers grid-refresh and enable-state callbacks with the instrument view model. It then builds
 * the grid. The insert, delete, clear, file import and clipboard paste commands each write new
 * arrays into the attributes, and the grid is rebuilt by an explicit refresh or by those
 * callbacks. Cell edits flow back through OnDynamicDataGridCellUpdated into the matching
 * attribute. FinalizeViewModel removes the callbacks registered at construction.
 */
using NationalInstruments.InstrumentFramework.Document.Plugin;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Grid column index equals the index into _arrayViewModelAttributes, and grid row index equals
    /// the array element index. Cell updates, cell building and import all rely on this alignment.
    /// </summary>
    internal sealed class ListModeControlViewModel : BaseViewModel, IDynamicDataGridObserver, IFinalizeViewModelObserver
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListModeControlViewModel"/> class.
        /// </summary>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        /// <param name="listModeControlColumnParameters">The list mode control column parameters.</param>
        public ListModeControlViewModel(
            IInstrumentViewModel instrumentViewModel,
            IList<ListModeControlColumnParameters> listModeControlColumnParameters)
        {
            // This must be assigned first, because CreateArrayViewModelAttributes reads
            // _instrumentViewModel.Instrument.
            _instrumentViewModel = instrumentViewModel;
            // -1 means no row is selected, which also keeps DeleteCommand from executing.
            SelectedRowIndex = -1;

            // The attributes and their column parameters must exist before callbacks are
            // registered or rows are built.
            CreateArrayViewModelAttributes(listModeControlColumnParameters);
            RegisterAttributeNotificationLists();

            // The grid view model has to exist before the first refresh, which replaces its row
            // items.
            DynamicDataGridViewModel = new DynamicDataGridViewModel(this);
            RefreshListModeControlRowItems();
            IsListModeControlEnabled = AreAllAttributesEnabled();
        }

        /// <summary>
        /// A command for inserting a new list mode item at the end of the list.
        /// </summary>
        public ICommand InsertCommand => new RelayCommand(param => InsertCommandHandler());

        /// <summary>
        /// A command for deleting the currently selected list mode item.
        /// </summary>
        public ICommand DeleteCommand => new RelayCommand(param => DeleteCommandHandler(), param => SelectedRowIndex >= 0);

        /// <summary>
        /// A command for importing items from a CSV (Comma-Separated Values) file.
        /// </summary>
        public ICommand ImportDataFromFileCommand => new RelayCommand(param => ImportDataFromFileCommandHandler());

        /// <summary>
        /// A command for pasting items from the Clipboard.
        /// </summary>
        public ICommand PasteFromClipBoardCommand => new RelayCommand(param => PasteFromClipBoardCommandHandler());

        /// <summary>
        /// A command for clearing all items in the data grid.
        /// </summary>
        public ICommand ClearAllCommand => new RelayCommand(param => ClearAllCommandHandler(), param => !IsDataGridEmpty);

        /// <summary>
        /// Gets the dynamic data grid view model.
        /// </summary>
        public DynamicDataGridViewModel DynamicDataGridViewModel { get; }

        /// <summary>
        /// Gets a value indicating whether the data grid is empty.
        /// </summary>
        public bool IsDataGridEmpty
        {
            get
            {
                return _isDataGridEmpty;
            }

            private set
            {
                if (_isDataGridEmpty != value)
                {
                    _isDataGridEmpty = value;
                    NotifyPropertyChanged("IsDataGridEmpty");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether to enable the list mode control.
        /// </summary>
        public bool IsListModeControlEnabled
        {
            get
            {
                return _isListModeControlEnabled;
            }

            private set
            {
                if (_isListModeControlEnabled != value)
                {
                    _isListModeControlEnabled = value;
                    NotifyPropertyChanged("IsListModeControlEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the error message to display when loading data failed.
        /// </summary>
        public string LoadingDataFailedMessage
        {
            get
            {
                return _loadingDataFailedMessage;
            }

            set
            {
                if (_loadingDataFailedMessage != value)
                {
                    _loadingDataFailedMessage = value;
                    NotifyPropertyChanged(nameof(LoadingDataFailedMessage));
                }
            }
        }

        /// <summary>
        /// Gets or sets the notification action to execute to display the loading data failed error.
        /// </summary>
        public Action LoadingDataFailedNotificationAction { private get; set; }

        /// <summary>
        /// Gets or sets the index of the selected table row.
        /// </summary>
        public int SelectedRowIndex
        {
            get
            {
                return _selectedRowIndex;
            }

            set
            {
                if (_selectedRowIndex != value)
                {
                    _selectedRowIndex = value;
                    NotifyPropertyChanged("SelectedRowIndex");
                }
            }
        }

        /// <summary>
        /// Callback function of DynamicDataGridCellUpdated.
        /// </summary>
        /// <param name="rowIndex">The index of the cell updated in the row.</param>
        /// <param name="columnIndex">The index of the cell updated in the column.</param>
        public void OnDynamicDataGridCellUpdated(int rowIndex, int columnIndex)
        {
            // The cell value is unboxed as a double. The column index selects the attribute, and
            // the row index selects the array element.
            double newValue = (double)DynamicDataGridViewModel.DynamicDataGridRowItems[rowIndex].DynamicDataGridCellContents[columnIndex].CurrentValue;
            DoubleArrayViewModelAttribute attribute = _arrayViewModelAttributes[columnIndex];

            // The edit is written as a whole new array through the CurrentValue setter; the
            // existing array is not changed in place.
            var currentValueCopy = attribute.CurrentValue.ToList();
            currentValueCopy[rowIndex] = newValue;
            attribute.CurrentValue = currentValueCopy.ToArray();
        }

        /// <summary>
        /// Finalizes the view model.
        /// </summary>
        public void FinalizeViewModel()
        {
            // Must be called to undo RegisterAttributeNotificationLists.
            UnregisterAttributeNotificationLists();
        }

        #region Attribute

        public delegate void CollectListDataDelegate();

        /// <summary>
        /// DefaultValues must hold at least one element, because only its first value is kept as
        /// the column's default. The created attribute must be a DoubleArrayViewModelAttribute, or
        /// the cast throws. Each created attribute must be a distinct instance, or the dictionary
        /// Add throws.
        /// </summary>
        private void CreateArrayViewModelAttributes(IList<ListModeControlColumnParameters> listModeControlColumnParameters)
        {
            var arrayViewModelAttributes = new List<DoubleArrayViewModelAttribute>(listModeControlColumnParameters.Count);
            var arrayViewModelAttributeToColumnParameters = new Dictionary<DoubleArrayViewModelAttribute, ColumnParameters>(listModeControlColumnParameters.Count);
            foreach (var controlColumnParameters in listModeControlColumnParameters)
            {
                var viewModelAttribute = (DoubleArrayViewModelAttribute)controlColumnParameters.DoubleArrayAttribute.CreateViewModelAttribute(
                        _instrumentViewModel.Instrument,
                        null);
                arrayViewModelAttributes.Add(viewModelAttribute);
                arrayViewModelAttributeToColumnParameters.Add(
                    viewModelAttribute,
                    new ColumnParameters(controlColumnParameters.DefaultValues[0], controlColumnParameters.ColumnMinWidth));
            }

            _arrayViewModelAttributes = arrayViewModelAttributes;
            _arrayViewModelAttributeToColumnParameters = arrayViewModelAttributeToColumnParameters;
        }

        /// <summary>
        /// Both callbacks go into the first action list of each attribute, so any change to that
        /// attribute both rebuilds the grid and recomputes IsListModeControlEnabled. All of an
        /// attribute's lists are then registered, not only the first.
        /// </summary>
        private void RegisterAttributeNotificationLists()
        {
            foreach (var arrayViewModelAttribute in _arrayViewModelAttributes)
            {
                var viewModelAttributeActionLists = arrayViewModelAttribute.CreateViewModelAttributeActionLists();
                viewModelAttributeActionLists.First().Add(arrayViewModelAttribute, RefreshListModeControlRowItems);
                viewModelAttributeActionLists.First().Add(arrayViewModelAttribute, () => { IsListModeControlEnabled = AreAllAttributesEnabled(); });
                _viewModelAttributeActionLists.AddRange(viewModelAttributeActionLists);
            }

            foreach (var viewModelAttributeActionList in _viewModelAttributeActionLists)
            {
                _instrumentViewModel.AddAttributeActionList(viewModelAttributeActionList);
            }
        }

        /// <summary>
        /// Clearing afterwards means a second call removes nothing.
        /// </summary>
        private void UnregisterAttributeNotificationLists()
        {
            foreach (var viewModelAttributeActionList in _viewModelAttributeActionLists)
            {
                _instrumentViewModel.RemoveAttributeActionList(viewModelAttributeActionList);
            }

            _viewModelAttributeActionLists.Clear();
        }

        private void InsertCommandHandler()
        {
            // Every column grows by one default element, so the new row is the last one, which is
            // then selected.
            InsertItemInAttributesCurrentValues();
            RefreshListModeControlRowItems();
            SelectedRowIndex = _arrayViewModelAttributes[0].CurrentValue.Length - 1;
        }

        /// <summary>
        /// Example: with 5 rows and row 4 selected, 4 rows remain and 4 &gt; 4 is false, so row 3
        /// is selected. With row 2 selected, 4 &gt; 2 holds, so index 2 stays selected and now
        /// points at the following row.
        /// </summary>
        private void DeleteCommandHandler()
        {
            RemoveSelectedItemFromAttributesCurrentValues();
            var newDataGridRowCount = _arrayViewModelAttributes[0].CurrentValue.Length;
            var currentSelectedIndex = SelectedRowIndex;
            SelectedRowIndex = newDataGridRowCount > currentSelectedIndex ? currentSelectedIndex : newDataGridRowCount - 1;
        }

        private void ImportDataFromFileCommandHandler()
        {
            if (TryImportDataFromFile())
            {
                // A successful import replaces all rows, so any earlier selection is dropped.
                SelectedRowIndex = -1;
            }
        }

        private void PasteFromClipBoardCommandHandler()
        {
            if (TryPasteFromClipBoard())
            {
                SelectedRowIndex = -1;
            }
        }

        /// <summary>
        /// Unlike delete, no explicit refresh follows; the grid is rebuilt when the registered
        /// attribute callbacks run.
        /// </summary>
        private void ClearAllCommandHandler()
        {
            ClearListModeControlDataGrid();
            SelectedRowIndex = -1;
        }

        private void InsertItemInAttributesCurrentValues()
        {
            // The flag holds back refreshes while columns change one by one. Without it, a refresh
            // after the first column would pad the other columns to the new length, and the loop
            // would then append a second row to them.
            _isUpdatingAttributeColumns = true;
            foreach (var listModeControlViewModelAttribute in _arrayViewModelAttributes)
            {
                var currentValueCopy = listModeControlViewModelAttribute.CurrentValue.ToList();
                var defaultElementValue = _arrayViewModelAttributeToColumnParameters[listModeControlViewModelAttribute].DefaultColumnElement;
                currentValueCopy.Add(defaultElementValue);
                listModeControlViewModelAttribute.CurrentValue = currentValueCopy.ToArray();
            }

            _isUpdatingAttributeColumns = false;
        }

        /// <summary>
        /// SelectedRowIndex must be a valid row, which DeleteCommand's can-execute check (index
        /// &gt;= 0) partly ensures.
        /// </summary>
        private void RemoveSelectedItemFromAttributesCurrentValues()
        {
            _isUpdatingAttributeColumns = true;
            foreach (var listModeControlViewModelAttribute in _arrayViewModelAttributes)
            {
                var currentValueCopy = listModeControlViewModelAttribute.CurrentValue.ToList();
                // Refreshes are held back until every column has been shortened.
                currentValueCopy.RemoveAt(SelectedRowIndex);
                listModeControlViewModelAttribute.CurrentValue = currentValueCopy.ToArray();
            }

            _isUpdatingAttributeColumns = false;
            // Rebuilding happens once, after the flag is cleared and all columns have equal length
            // again.
            RefreshListModeControlRowItems();
        }

        private void ClearListModeControlDataGrid()
        {
            foreach (var listModeControlViewModelAttribute in _arrayViewModelAttributes)
            {
                listModeControlViewModelAttribute.CurrentValue = new double[0];
            }
        }

        #endregion

        #region DynamicDataGrid

        /// <summary>
        /// Holds per-column settings: the element appended for new or padded rows, and the minimum
        /// column width passed to the grid cells.
        /// </summary>
        private struct ColumnParameters
        {
            public readonly double DefaultColumnElement;
            public readonly double ColumnMinWidth;

            public ColumnParameters(double defaultColumnElement, double columnMinWidth)
            {
                DefaultColumnElement = defaultColumnElement;
                ColumnMinWidth = columnMinWidth;
            }
        }

        private void RefreshListModeControlRowItems()
        {
            // Returns early during multi-column updates; the caller refreshes once they finish.
            if (_isUpdatingAttributeColumns)
            {
                return;
            }

            // Column 0 is used as the reference length, so at least one attribute must exist.
            var arrayLength = _arrayViewModelAttributes[0].CurrentValue.Length;
            // If a column is shorter, for example during the per-column updates of an import,
            // all columns are padded to the longest so that row indexing cannot go out of
            // range.
            if (_arrayViewModelAttributes.Any(arrayViewModelAttribute => arrayViewModelAttribute.CurrentValue.Length != arrayLength))
            {
                AppendAndUpdateArraysLengthAsEqual();
                arrayLength = _arrayViewModelAttributes[0].CurrentValue.Length;
            }

            var cellParametersCollection = new List<DynamicDataGridCellParameters>();
            if (arrayLength == 0)
            {
                // An empty grid still gets one placeholder row 0 of NaN cells, so the columns stay
                // visible. The final argument, which carries the out-of-range check for data rows,
                // is passed as true.
                cellParametersCollection.AddRange(CreateCellParametersForEmptyDataGrid());
                DynamicDataGridViewModel.UpdateDynamicDataGridRowItems(cellParametersCollection);
                SelectedRowIndex = -1;
                IsDataGridEmpty = true;
            }
            else
            {
                for (var rowIndex = 0; rowIndex < arrayLength; rowIndex++)
                {
                    cellParametersCollection.AddRange(CreateCellParametersForDataGridRow(rowIndex));
                }

                // The selection is captured before the rows are replaced and written back
                // afterwards, so the index chosen before the rebuild is kept.
                var currentSelectedIndex = SelectedRowIndex;
                DynamicDataGridViewModel.UpdateDynamicDataGridRowItems(cellParametersCollection);
                IsDataGridEmpty = false;
                SelectedRowIndex = currentSelectedIndex;
            }
        }

        /// <summary>
        /// Example: column lengths 3, 5 and 4 give a maximum of 5, so column 0 gets two default
        /// elements appended, column 2 gets one, and column 1 is unchanged.
        /// </summary>
        private void AppendAndUpdateArraysLengthAsEqual()
        {
            var maxArrayLength = _arrayViewModelAttributes.Max(arrayViewModelAttribute => arrayViewModelAttribute.CurrentValue.Length);
            foreach (var listModeControlViewModelAttribute in _arrayViewModelAttributes)
            {
                var countDifference = maxArrayLength - listModeControlViewModelAttribute.CurrentValue.Length;
                if (countDifference > 0)
                {
                    var toAppended = Enumerable.Repeat(_arrayViewModelAttributeToColumnParameters[listModeControlViewModelAttribute].DefaultColumnElement, countDifference);
                    var copyCurrentValue = listModeControlViewModelAttribute.CurrentValue.ToList();
                    copyCurrentValue.AddRange(toAppended);
                    listModeControlViewModelAttribute.CurrentValue = copyCurrentValue.ToArray();
                }
            }
        }

        private IEnumerable<DynamicDataGridCellParameters> CreateCellParametersForEmptyDataGrid()
        {
            // The counter is captured by the lazy Select and increments as cells are enumerated.
            // The single AddRange enumeration therefore numbers the columns 0 to n-1.
            var columnIndex = 0;
            return _arrayViewModelAttributes.Select(
                arrayViewModelAttribute =>
                    new DynamicDataGridCellParameters(
                        arrayViewModelAttribute.Name,
                        double.NaN,
                        _arrayViewModelAttributeToColumnParameters[arrayViewModelAttribute].ColumnMinWidth,
                        columnIndex++,
                        0,
                        DataGridCellControlType.TextBox,
                        arrayViewModelAttribute.ValueFormatter,
                        arrayViewModelAttribute.RawUnit,
                        true));
        }

        private IEnumerable<DynamicDataGridCellParameters> CreateCellParametersForDataGridRow(int rowIndex)
        {
            // Uses the same lazy column numbering as the empty-grid case. Each cell is flagged
            // when its value lies outside the attribute's minimum and maximum.
            var columnIndex = 0;
            return _arrayViewModelAttributes.Select(
                arrayViewModelAttribute =>
                    new DynamicDataGridCellParameters(
                        arrayViewModelAttribute.Name,
                        arrayViewModelAttribute.CurrentValue[rowIndex],
                        _arrayViewModelAttributeToColumnParameters[arrayViewModelAttribute].ColumnMinWidth,
                        columnIndex++,
                        rowIndex,
                        DataGridCellControlType.TextBox,
                        arrayViewModelAttribute.ValueFormatter,
                        arrayViewModelAttribute.RawUnit,
                        IsValueOutOfRangeWithTolerance(
                        arrayViewModelAttribute.CurrentValue[rowIndex],
                        arrayViewModelAttribute.Minimum,
                        arrayViewModelAttribute.Maximum)));
        }
        #endregion

        #region Import

        private bool TryImportDataFromFile()
        {
            var openFileDialog = new OpenFileDialog
            {
                Title = Strings.ImportData,
                AddExtension = true,
                CheckFileExists = false,
                DefaultExt = ".csv",
                Filter = Strings.Csv + "|*.csv;*.txt",
                ValidateNames = false
            };
            // The dialog result is not checked; a cancelled dialog leaves FileName empty, which
            // the next check turns into a false return.
            openFileDialog.ShowDialog();

            var fileName = openFileDialog.FileName;
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                // Only InvalidFileException is caught below; any other exception raised while
                // building the Uri or parsing propagates to the command's caller.
                var filePath = new Uri(fileName);

                var csvParser = new CsvParser<double>(
                    new CsvColumnMajorParsingStrategy<double>(
                        DataItemParserUtility.TryParseDoubleDataItem));
                var arrays = csvParser.Parse(filePath);

                var shortFileName = NationalInstruments.Core.IO.LongPath.GetFileName(fileName);
                // The message combines the generic load-file text, filled with the bare file name,
                // with the specific reason. Equal lengths are checked before the column count.
                var errorDescription = string.Format(NationalInstruments.InstrumentFramework.Resources.Strings.LoadFileErrorDescription, shortFileName) + Strings.CsvColumnsUnequalLengthErrorDescription;
                ThrowIfArraysLengthsUnequal(arrays, errorDescription);

                errorDescription = string.Format(NationalInstruments.InstrumentFramework.Resources.Strings.LoadFileErrorDescription, shortFileName) +
                    string.Format(Strings.CsvColumnsCountErrorDescription, _arrayViewModelAttributes.Count, arrays.Count());
                ThrowIfArraysCountMismatch(arrays, errorDescription);

                // An empty parse result passes both checks, so nothing is assigned, yet the import
                // still reports success.
                UpdateArrayViewModelAttributes(arrays);
                return true;
            }
            catch (InvalidFileException ex)
            {
                LoadingDataFailedMessage = ex.Message;
                NationalInstruments.Core.DelegateHelpers.InvokeIfNotNull(LoadingDataFailedNotificationAction);
                return false;
            }
        }

        private bool TryPasteFromClipBoard()
        {
            var clipBoardContent = System.Windows.Clipboard.GetText();
            try
            {
                if (string.IsNullOrEmpty(clipBoardContent))
                {
                    // Empty clipboard text is thrown inside the try, so it is reported through the
                    // same message-and-notification path as parse errors.
                    throw new InvalidFileException(Strings.ClipboardEmptyErrorDescription);
                }

                // Since Excel columns are separated using Tab we use \t for delimiter by default
                var csvParser = new CsvParser<double>(
                    new CsvColumnMajorParsingStrategy<double>(
                        DataItemParserUtility.TryParseDoubleDataItem,
                        "\t"));
                var arrays = csvParser.Parse(clipBoardContent);

                // Clipboard errors use the generic load-data text, since there is no file name to
                // show.
                var errorDescription = NationalInstruments.InstrumentFramework.Resources.Strings.LoadDataErrorDescription + Strings.CsvColumnsUnequalLengthErrorDescription;
                ThrowIfArraysLengthsUnequal(arrays, errorDescription);

                errorDescription = NationalInstruments.InstrumentFramework.Resources.Strings.LoadDataErrorDescription +
                    string.Format(Strings.CsvColumnsCountErrorDescription, _arrayViewModelAttributes.Count, arrays.Count());
                ThrowIfArraysCountMismatch(arrays, errorDescription);

                UpdateArrayViewModelAttributes(arrays);
                return true;
            }
            catch (InvalidFileException ex)
            {
                LoadingDataFailedMessage = ex.Message;
                NationalInstruments.Core.DelegateHelpers.InvokeIfNotNull(LoadingDataFailedNotificationAction);
                return false;
            }
        }

        /// <summary>
        /// An empty sequence passes the check.
        /// </summary>
        private void ThrowIfArraysLengthsUnequal(IEnumerable<double[]> arrays, string errorDescription)
        {
            // Every array is compared with the first array's length; for example, lengths 4, 4, 3
            // throw.
            var expectedArrayLength = arrays.FirstOrDefault()?.Length;
            if (arrays.Any(array => array.Length != expectedArrayLength))
            {
                throw new InvalidFileException(errorDescription);
            }
        }

        private void ThrowIfArraysCountMismatch(IEnumerable<double[]> arrays, string errorDescription)
        {
            // An empty result is accepted; otherwise the number of parsed columns must equal the
            // number of grid columns exactly.
            if (arrays.Any() && arrays.Count() != _arrayViewModelAttributes.Count)
            {
                throw new InvalidFileException(errorDescription);
            }
        }

        private void UpdateArrayViewModelAttributes(IEnumerable<double[]> arrays)
        {
            // Arrays are assigned in enumeration order, and the preceding count check keeps the
            // index within range. No update flag is set here, so callbacks may refresh between
            // columns.
            int index = 0;
            foreach (var array in arrays)
            {
                _arrayViewModelAttributes[index].CurrentValue = array;
                index++;
            }
        }
        #endregion

        /// <summary>
        /// Returns true when the value is below the minimum or above the maximum by more than
        /// EqualityUtility's tolerance. Values at or near a bound count as in range.
        /// </summary>
        private bool IsValueOutOfRangeWithTolerance(double value, double minimum, double maximum)
        {
            var lowerBoundCheck = EqualityUtility.LesserThanWithTolerance(value, minimum);
            var upperBoundCheck = EqualityUtility.GreaterThanWithTolerance(value, maximum);
            return lowerBoundCheck || upperBoundCheck;
        }

        private bool AreAllAttributesEnabled()
        {
            // A single column that is not ReadWrite disables the whole control.
            return _arrayViewModelAttributes.All(arrayViewModelAttribute => arrayViewModelAttribute.Access == AttributeAccess.ReadWrite);
        }

        private readonly IInstrumentViewModel _instrumentViewModel;
        /// <summary>
        /// Holds every action list handed to the instrument view model, so each one can be removed
        /// on finalize.
        /// </summary>
        private readonly IList<IViewModelAttributeActionList> _viewModelAttributeActionLists = new List<IViewModelAttributeActionList>();

        private IReadOnlyList<DoubleArrayViewModelAttribute> _arrayViewModelAttributes;
        private IReadOnlyDictionary<DoubleArrayViewModelAttribute, ColumnParameters> _arrayViewModelAttributeToColumnParameters;
        private bool _isDataGridEmpty;
        private bool _isListModeControlEnabled;
        private string _loadingDataFailedMessage;
        private int _selectedRowIndex;
        /// <summary>
        /// True while columns are changed one at a time; RefreshListModeControlRowItems does
        /// nothing while it is set.
        /// </summary>
        private bool _isUpdatingAttributeColumns;
    }
}
