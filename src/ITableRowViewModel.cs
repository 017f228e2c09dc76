using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A row of view model attributes in a table.
    /// </summary>
    public interface ITableRowViewModel
    {
        /// <summary>
        /// The cells of the row, listed in column order.
        /// </summary>
        IEnumerable<IViewModelAttribute> ViewModelAttributeCollection { get; }
    }
}
