using System.Collections.Generic;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Data item of a trace; multi-dimensional traces add custom header rows.
    /// </summary>
    internal interface ITraceDataItem : IDataItem
    {
        /// <summary>
        /// Gets The custom headers for multi-dimensional trace.
        /// </summary>
        IList<TabularDataItemRow> CustomHeaders { get; }
    }
}
