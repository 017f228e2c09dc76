using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using NationalInstruments;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// The complex single array data item with a frequency list.
    /// </summary>
    internal sealed class ComplexSingleArrayWithFrequencyListDataItem : ComplexSingleArrayDataItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComplexSingleArrayWithFrequencyListDataItem" /> class.
        /// </summary>
        /// <param name="source">The data source.</param>
        /// <param name="waveformData">The waveform data.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="frequencyListAttribute">The frequency list driver attribute.</param>
        /// <param name="waveformXColumnTypeHeader">The waveform X type header name.</param>
        /// <param name="waveformYColumnTypeHeader">The waveform Y type header name.</param>
        public ComplexSingleArrayWithFrequencyListDataItem(string source, IEnumerable<GenericWaveform<ComplexSingle>> waveformData, IDataItem parent, IDriverAttribute frequencyListAttribute, string waveformXColumnTypeHeader, string waveformYColumnTypeHeader)
            : base(source, waveformData, parent, waveformXColumnTypeHeader, waveformYColumnTypeHeader)
        {
            // Kept for the visitor, which reads the frequency list through this attribute when it
            // writes the data.
            FrequencyListAttribute = frequencyListAttribute;

            // The Type row is built only when both column headers are given; otherwise TypeHeader
            // keeps whatever value the base class assigned.
            if (waveformXColumnTypeHeader != null && waveformYColumnTypeHeader != null)
            {
                // The first cell labels the frequency column, and each waveform adds an X and Y
                // header pair, so two waveforms give five cells: frequency, X, Y, X, Y.
                TypeHeader = new TabularDataItemRow(
                    "Type",
                    new[] { "Frequency (Hz)" }.Concat(waveformData.SelectMany(_ =>
                        new[] { waveformXColumnTypeHeader, waveformYColumnTypeHeader })).ToArray());
            }
        }

        public IDriverAttribute FrequencyListAttribute { get; }

        /// <summary>
        /// Overridden so the visitor dispatches on this type and not on the base array item.
        /// </summary>
        public override void Accept(ICaptureDataVisitor captureDataVisitor)
        {
            captureDataVisitor.Visit(this);
        }
    }
}
