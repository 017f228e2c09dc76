using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Keys are the enum values the user can pick and the strings are what the drop-down shows for
    /// each.
    /// </summary>
    public interface IIndexSelectorViewModel
    {
        /// <summary>
        /// Gets or sets the indices available in the drop-down list.
        /// </summary>
        IDictionary<int, string> IndicesDictionary { get; set; }

        /// <summary>
        /// Gets or sets the index selected by the user.
        /// </summary>
        int SelectedValue { get; set; }
    }
}
