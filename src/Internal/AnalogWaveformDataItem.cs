/*
 * Builds the metadata header rows that sit above a set of analog waveforms when they are exported
 * as a table. Each header row holds one value per waveform, and the values are read from the
 * waveforms in the order the sequence yields them. Channel name, time offset and Y-axis unit rows
 * appear only when they carry information, while sample interval and sample count rows are always
 * present. A flag can widen every row so that each waveform takes two cells.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using NationalInstruments;
    using Strings = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;

    internal sealed class AnalogWaveformDataItem<T> : BaseDataItem, ITraceDataItem where T : IConvertible
    {
        //---------------------------------------------------------------------
        // Constructors/Destructor
        //---------------------------------------------------------------------
        public AnalogWaveformDataItem(string source, IEnumerable<AnalogWaveform<T>> waveformData, bool showMultipleXColumns, IDataItem parent = null)
            : this(source, waveformData, parent)
        {
            // Only this constructor sets the flag, so items built through the other constructors
            // leave it false and get one cell per waveform.
            ShowMultipleXColumns = showMultipleXColumns;
        }

        public AnalogWaveformDataItem(string source, IEnumerable<AnalogWaveform<T>> waveformData, IDataItem parent = null)
            : base(source, parent)
        {
            WaveformData = waveformData;
            // Starts empty; CollectWaveformHeaders does not read it.
            CustomHeaders = new List<TabularDataItemRow>();
        }

        /// <summary>
        /// A single waveform is wrapped in a one-element array, so it is handled the same way as a
        /// list of waveforms.
        /// </summary>
        public AnalogWaveformDataItem(string source, AnalogWaveform<T> waveformData, IDataItem parent = null)
            : this(source, new[] { waveformData }, parent)
        {
        }

        //---------------------------------------------------------------------
        // Public Properties
        //---------------------------------------------------------------------
        public IList<TabularDataItemRow> CustomHeaders { get; private set; }

        public IEnumerable<AnalogWaveform<T>> WaveformData { get; private set; }

        public bool ShowMultipleXColumns { get; private set; }

        public override void Accept(ICaptureDataVisitor captureDataVisitor)
        {
            // Double dispatch: the visitor picks its overload for this concrete type.
            captureDataVisitor.Visit(this);
        }

        public IEnumerable<TabularDataItemRow> CollectWaveformHeaders()
        {
            List<TabularDataItemRow> headers = new List<TabularDataItemRow>();

            // Each row below makes its own pass over WaveformData, so the cells line up by
            // waveform position.
            string[] channelNameValues = WaveformData.Select(x => x.ChannelName).ToArray();
            // With one waveform, or with several that share a name, the row is left out. For
            // example, names "ch0" and "ch1" give two distinct values, so the row is added.
            if (channelNameValues.Distinct().Count() > 1)
            {
                headers.Add(new TabularDataItemRow(Strings.ChannelName, channelNameValues));
            }

            // A waveform without a timestamp gets an empty cell. The number is formatted in the
            // current culture, so 0.5 s may appear as "0.5" or as "0,5".
            string[] timeOffsetValues = WaveformData.Select(x => !x.PrecisionTiming.HasTimeStamp
                ? string.Empty
                : x.PrecisionTiming.TimeOffset.TotalSeconds.ToString(CultureInfo.CurrentCulture)).ToArray();
            // The row is added only when at least one waveform has a timestamp.
            if (timeOffsetValues.Any(x => !string.IsNullOrEmpty(x)))
            {
                headers.Add(new TabularDataItemRow("Time Offset", timeOffsetValues, NationalInstruments.InstrumentFramework.Resources.Strings.S));
            }

            string[] sampleIntervalValues = WaveformData
                .Select(x => x.PrecisionTiming.SampleInterval.TotalSeconds.ToString(CultureInfo.CurrentCulture)).ToArray();
            headers.Add(new TabularDataItemRow("Sample Interval", sampleIntervalValues, NationalInstruments.InstrumentFramework.Resources.Strings.S));

            // A null unit description becomes an empty string, so the check below treats null and
            // empty the same way.
            string[] unitDescriptionValues = WaveformData.Select(x => !string.IsNullOrEmpty(x.UnitDescription) ? x.UnitDescription : string.Empty).ToArray();
            if (unitDescriptionValues.Any(x => !string.IsNullOrEmpty(x)))
            {
                headers.Add(new TabularDataItemRow("Y-Axis Unit", unitDescriptionValues));
            }

            headers.Add(new TabularDataItemRow("Sample Count", WaveformData.Select(x => x.SampleCount.ToString()).ToArray()));

            // Each value is followed by an empty cell, so {"a","b"} becomes {"a","","b",""}. The
            // row header and unit are kept.
            headers = ShowMultipleXColumns ? headers.Select(x => new TabularDataItemRow(x.RowHeader, x.RowValues.SelectMany(y => new[] { y, string.Empty }).ToArray(), x.Unit)).ToList() : headers;

            return headers;
        }
    }
}
