/*
 * Holds the view model attributes of one table row. They are set once at construction and have no
 * public setter.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Plugin;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class TableRowViewModel : ITableRowViewModel
    {
        public TableRowViewModel(IEnumerable<IViewModelAttribute> viewModelAttributes)
        {
            ViewModelAttributeCollection = viewModelAttributes;
        }

        public IEnumerable<IViewModelAttribute> ViewModelAttributeCollection { get; private set; }
    }
}
