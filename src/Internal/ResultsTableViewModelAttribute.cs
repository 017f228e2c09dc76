using System;
using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Class that represents one value that is part of a row of data in the ResultsTable control.
    /// </summary>
    internal sealed class ResultsTableViewModelAttribute : BaseViewModel, IResultsTableViewModelAttribute
    {
        private readonly IViewModelAttribute? _viewModelAttribute;
        private readonly string? _name;
        private readonly string? _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultsTableViewModelAttribute"/> class with a static column header and row value.
        /// </summary>
        /// <param name="columnHeader">The column header.</param>
        /// <param name="rowValue">The static row value.</param>
        public ResultsTableViewModelAttribute(string columnHeader, string rowValue)
        {
            _name = columnHeader;
            _value = rowValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultsTableViewModelAttribute"/> class.
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        public ResultsTableViewModelAttribute(IViewModelAttribute attribute)
        {
            _viewModelAttribute = attribute;
            // The subscription is never removed, so the source attribute keeps this wrapper alive
            // for as long as it lives.
            _viewModelAttribute.PropertyChanged += OnViewModelAttributePropertyChanged;
        }

        /// <summary>
        /// Gets the value that is equal to the underlying attribute value.
        /// </summary>
        public string Value
        {
            get
            {
                if (_viewModelAttribute is null)
                {
                    // result is static and won't change.
                    return _value;
                }

                // Only double, enum and integer attributes produce text. Any other kind shows an
                // empty string.
                Type type = ViewModelAttributeUtility.GetViewModelInterfaceTypeForContentCreator(_viewModelAttribute);
                if (type == typeof(IDoubleViewModelAttribute))
                {
                    return ((IDoubleViewModelAttribute)_viewModelAttribute).FormattedValueWithUnits;
                }
                else if (type == typeof(IEnumViewModelAttribute))
                {
                    return ((IEnumViewModelAttribute)_viewModelAttribute).CurrentValueAsString;
                }
                else if (type == typeof(IIntegerViewModelAttribute))
                {
                    return ((IIntegerViewModelAttribute)_viewModelAttribute).FormattedValueWithUnits;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the attribute name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                if (_viewModelAttribute is null)
                {
                    // result is static and won't change.
                    return _name;
                }

                // Live attributes use ColumnGroupingName, which is the same key TableColumnManager
                // uses for columns.
                return _viewModelAttribute.ColumnGroupingName;
            }
        }

        /// <summary>
        /// Update the cell value when the underlying attribute changes
        /// </summary>
        private void OnViewModelAttributePropertyChanged(object? sender, PropertyChangedEventArgs e) => NotifyPropertyChanged(nameof(Value));
    }
}
