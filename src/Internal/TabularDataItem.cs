using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Data capture item for general tabular data.
    /// </summary>
    /// <remarks>
    /// This capture data item is used to support general information, such as capture data configuration
    /// and scalars.
    /// </remarks>
    /// <threadsafety static="private">meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal sealed class TabularDataItem : BaseDataItem
    {
        /// <summary>
        /// This overload leaves TabularData and ColumnHeaderWithUnit null and has no parent, so
        /// callers of this form must read Data instead.
        /// </summary>
        public TabularDataItem(string source, object[] data) : base(source, null)
        {
            Data = data;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TabularDataItem"/> class.
        /// </summary>
        /// <param name="source">The source of the trace associated with this capture data item</param>
        /// <param name="parent">The parent.</param>
        public TabularDataItem(string source, IDataItem parent = null)
            : this(source, false, parent)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TabularDataItem"/> class.
        /// </summary>
        /// <param name="source">The source of the trace associated with this capture data item</param>
        /// <param name="transposeData">The transpose data.</param>
        /// <param name="parent">The parent.</param>
        public TabularDataItem(string source, bool transposeData, IDataItem parent = null)
            : base(source, parent)
        {
            // The lists start empty, so visitors can enumerate them without checking for null.
            TabularData = new List<TabularDataItemRow>();
            // TransposeData is fixed at construction; the two-argument constructor passes false.
            TransposeData = transposeData;
            ColumnHeaderWithUnit = new List<Tuple<string, string>>();
        }

        /// <summary>
        /// Gets the formatted data.
        /// </summary>
        public object[] Data { get; }

        /// <summary>
        /// Gets the Transpose Data 
        /// </summary>
        public bool TransposeData { get; private set; }
        /// <summary>
        /// Gets the tabular data.
        /// </summary>
        public IList<TabularDataItemRow> TabularData { get; private set; }

        /// <summary>
        /// Gets the column headers with corresponding units.
        /// </summary>
        public IList<Tuple<string, string>> ColumnHeaderWithUnit { get; private set; }

        /// <summary>
        /// Interfaces to the Accept method of its child class of <see cref="ICaptureDataVisitor"/>.
        /// </summary>
        /// <param name="captureDataVisitor">The capture data visitor.</param>
        public override void Accept(ICaptureDataVisitor captureDataVisitor)
        {
            captureDataVisitor.Visit(this);
        }
    }
}
