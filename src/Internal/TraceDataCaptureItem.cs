using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Data capture item associated with trace definition, result and waveform.
    /// </summary>
    /// <threadsafety static="private">meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal sealed class TraceDataCaptureItem : IDataCaptureItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TraceDataCaptureItem"/> class.
        /// </summary>
        /// <param name="trace">The Trace.</param>
        /// <param name="markerResults">The marker results.</param>
        /// <param name="traceDataItems">The trace data items.</param>
        public TraceDataCaptureItem(ITrace trace, IEnumerable<TabularDataItem> markerResults, IEnumerable<IDataItem> traceDataItems)
        {
            Trace = trace;
            MarkerResults = markerResults;
            TraceDataItems = traceDataItems;
        }

        /// <summary>
        /// Gets the marker results.
        /// </summary>
        /// <value>
        /// The marker results.
        /// </value>
        public IEnumerable<TabularDataItem> MarkerResults { get; private set; }

        /// <summary>
        /// Gets the trace data items.
        /// </summary>
        /// <value>
        /// The trace data items.
        /// </value>
        public IEnumerable<IDataItem> TraceDataItems { get; private set; }

        /// <summary>
        /// Gets the <see cref="ITrace"/> associated with this capture data item node. 
        /// </summary>
        public ITrace Trace { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible { get; set; }
    }
}
