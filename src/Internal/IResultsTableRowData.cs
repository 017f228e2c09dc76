using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// One row of a results table, backed by an observable collection so the UI sees changes.
    /// </summary>
    internal interface IResultsTableRowData
    {
        /// <summary>
        /// A collection of attributes for a given row.
        /// </summary>
        ObservableCollection<ResultsTableViewModelAttribute> RowAttributes { get; }

        /// <summary>
        /// Add attribute to a given row.
        /// </summary>
        /// <param name="attribute"></param>
        void Add(ResultsTableViewModelAttribute attribute);

        /// <summary>
        /// Add list of attributes to a given row.
        /// </summary>
        /// <param name="attributes"></param>
        void AddRange(IEnumerable<ResultsTableViewModelAttribute> attributes);
    }
}
