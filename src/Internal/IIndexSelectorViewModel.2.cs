/*
 * Index selector state: a map from integer index to display text, plus the currently selected
 * value.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    public interface IIndexSelectorViewModel
    {
        public IDictionary<int, string> IndicesDictionary { get; set; }

        public int SelectedValue { get; set; }
    }
}
