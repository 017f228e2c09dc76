using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Data capture item for section header.
    /// </summary>
    /// <remarks>
    /// This is the top node for the data capture node.
    /// The designed data flow is to first get the section header and then call the derived class visit method to write to csv file.
    /// Then, it iterates to its data items for recursive visit.
    /// </remarks>
    /// <threadsafety static="private">meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal sealed class SectionHeaderDataItem : BaseDataItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SectionHeaderDataItem"/> class.
        /// </summary>
        /// <param name="source">The source of the trace associated with this capture data item</param>
        /// <param name="parent">The parent.</param>
        public SectionHeaderDataItem(string source, IDataItem parent = null)
            : base(source, parent)
        {
            // Child starts empty and is filled by the caller; the TDMS visitor visits each child
            // in list order.
            Child = new List<IDataItem>();
        }

        /// <summary>
        /// Gets the child of this item.
        /// </summary>
        public IList<IDataItem> Child { get; private set; }

        /// <summary>
        /// Interfaces to the Accept method of its child class of <see cref="ICaptureDataVisitor"/>.
        /// </summary>
        /// <param name="captureDataVisitor">The capture data visitor.</param>
        public override void Accept(ICaptureDataVisitor captureDataVisitor)
        {
            // This dispatches to the section-header overload; for the TDMS visitor, that overload
            // walks Child recursively.
            captureDataVisitor.Visit(this);
        }
    }
}
