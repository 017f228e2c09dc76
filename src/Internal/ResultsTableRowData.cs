using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// The row in the Results Table control.
    /// Contains a list of ResultsTableViewModelAttributes.
    /// </summary>
    internal sealed class ResultsTableRowData : BaseViewModel, IResultsTableRowData
    {
        private readonly ObservableCollection<ResultsTableViewModelAttribute> _rowAttributes = new ObservableCollection<ResultsTableViewModelAttribute>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultsTableRowData"/> class.
        /// </summary>
        public ResultsTableRowData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultsTableRowData"/> class with initial attributes.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        public ResultsTableRowData(IEnumerable<ResultsTableViewModelAttribute> attributes) => _rowAttributes.AddRange(attributes);

        /// <summary>
        /// Gets the attributes that are an item in a results table row.
        /// </summary>
        /// <remarks>Attributes are not dynamic and no new ones will be added after initialization.</remarks>
        public ObservableCollection<ResultsTableViewModelAttribute> RowAttributes => _rowAttributes;

        /// <summary>
        /// Adds the specified attribute.
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        public void Add(ResultsTableViewModelAttribute attribute) => _rowAttributes.Add(attribute);

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        public void AddRange(IEnumerable<ResultsTableViewModelAttribute> attributes) => _rowAttributes.AddRange(attributes);
    }
}
