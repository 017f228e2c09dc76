using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Data capture item for array of Points with frequency list.
    /// </summary>
    /// <threadsafety static="private">meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal sealed class PointsArrayWithFrequencyListDataItem : PointsArrayDataItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointsArrayWithFrequencyListDataItem"/> class.
        /// </summary>
        /// <param name="source">The source of the trace associated with this capture data item</param>
        /// <param name="pointsData">The points data.</param>
        /// <param name="frequencyListAttribute">The frequency list attribute.</param>
        /// <param name="typeHeader">The points type header.</param>
        /// <param name="parent">The parent.</param>
        public PointsArrayWithFrequencyListDataItem(string source, IEnumerable<PointWaveform> pointsData, IDriverAttribute frequencyListAttribute, TabularDataItemRow typeHeader, IDataItem parent)
            : base(source, pointsData, typeHeader, parent)
        {
            // This is stored for the visitor, which writes the list next to the points; the base
            // constructor has already set TypeHeader.
            FrequencyListAttribute = frequencyListAttribute;
        }

        /// <summary>
        /// Gets the frequency list attribute.
        /// </summary>
        /// <value>The frequency list attribute.</value>
        public IDriverAttribute FrequencyListAttribute { get; }

        /// <summary>
        /// Interfaces to the Accept method of its child class of <see cref="ICaptureDataVisitor"/>.
        /// </summary>
        /// <param name="captureDataVisitor">The capture data visitor.</param>
        public override void Accept(ICaptureDataVisitor captureDataVisitor)
        {
            // This override is needed so the visitor's overload for this derived type is picked
            // rather than the one for PointsArrayDataItem.
            captureDataVisitor.Visit(this);
        }
    }
}
