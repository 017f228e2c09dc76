using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Data capture item for an array of complex waveforms.
    /// </summary>
    /// <remarks>Each waveform takes two columns, its real parts followed by its imaginary parts,
    /// so every header row holds two cells per waveform.</remarks>
    internal class ComplexSingleArrayDataItem : BaseDataItem, ITraceDataItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComplexSingleArrayDataItem" /> class.
        /// </summary>
        /// <param name="source">The source of the trace associated with this capture data item.</param>
        /// <param name="waveformData">The waveform data.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="waveformXColumnTypeHeader">The type header of the real column; null gives "Real".</param>
        /// <param name="waveformYColumnTypeHeader">The type header of the imaginary column; null gives "Imaginary".</param>
        public ComplexSingleArrayDataItem(string source, IEnumerable<GenericWaveform<ComplexSingle>> waveformData, IDataItem parent, string waveformXColumnTypeHeader, string waveformYColumnTypeHeader)
            : base(source, parent)
        {
            WaveformData = waveformData;
            CustomHeaders = new List<TabularDataItemRow>();

            // For example, two waveforms give four cells: real, imaginary, real, imaginary.
            TypeHeader = new TabularDataItemRow(
                "Type",
                WaveformData.SelectMany(_ => new[] { waveformXColumnTypeHeader ?? "Real", waveformYColumnTypeHeader ?? "Imaginary" }).ToArray());
        }

        /// <summary>
        /// Gets the header rows that are written before the waveform headers.
        /// </summary>
        public IList<TabularDataItemRow> CustomHeaders { get; private set; }

        /// <summary>
        /// Gets the complex waveforms.
        /// </summary>
        public IEnumerable<GenericWaveform<ComplexSingle>> WaveformData { get; private set; }

        /// <summary>
        /// Gets or sets the type header of the complex waveforms.
        /// </summary>
        protected TabularDataItemRow TypeHeader { get; set; }

        /// <summary>
        /// Interfaces to the Accept method of its child class of <see cref="ICaptureDataVisitor"/>.
        /// </summary>
        /// <param name="captureDataVisitor">The capture data visitor.</param>
        public override void Accept(ICaptureDataVisitor captureDataVisitor)
        {
            captureDataVisitor.Visit(this);
        }

        /// <summary>
        /// The rows come out in this order: channel name (when a waveform's channel differs from
        /// Source), sample count and type. Every row has two cells per waveform.
        /// </summary>
        public IEnumerable<TabularDataItemRow> CollectWaveformHeaders()
        {
            var headers = new List<TabularDataItemRow>();
            if (WaveformData.Any(x => x.ChannelName != Source))
            {
                headers.Add(new TabularDataItemRow(
                    Strings.ChannelName,
                    WaveformData.SelectMany(x => new[] { x.ChannelName, string.Empty }).ToArray()));
            }

            headers.Add(new TabularDataItemRow(
                "Sample Count",
                WaveformData.SelectMany(x => new[] { x.SampleCount.ToString(), string.Empty }).ToArray()));

            if (TypeHeader != null)
            {
                headers.Add(TypeHeader);
            }

            return headers;
        }
    }
}
