/*
 * Writes captured measurement data to one CSV file as a visitor. Each Visit overload first writes
 * header lines straight to the shared StreamWriter: trace name, annotations and label-value rows.
 * It then lays the sample data out as columns through the nested CsvColumnBuilder, which buffers
 * one StringBuilder per output row and writes them all when it is disposed at the end of the
 * Visit, so the columns land below the headers. Cells are delimited by the current culture's list
 * separator, so the same data can give "," or ";" separated output. Section headers recurse into
 * their children through Accept, and Dispose closes the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using NationalInstruments.Composition;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using NationalInstruments.Semiconductor.Specifications;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class CsvCaptureDataVisitor : ICaptureDataVisitor, IDisposable
    {
        /// <summary>
        /// Shared by every Visit call and by each CsvColumnBuilder; it is disposed only in Dispose.
        /// </summary>
        private readonly StreamWriter _dataIOSession;
        /// <summary>
        /// Captured once at construction, while CsvColumnBuilder reads the current culture's
        /// separator again for every cell it writes.
        /// </summary>
        private readonly string _listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        public CsvCaptureDataVisitor(ICompositionHost host, string pathToSave)
        {
            // Passing false overwrites any existing file at the path instead of appending; the
            // encoding writes a UTF-8 byte order mark, and AutoFlush pushes each write to the file
            // at once.
            _dataIOSession = new StreamWriter(pathToSave, false, new UTF8Encoding(encoderShouldEmitUTF8Identifier: true)) { AutoFlush = true };
        }

        /// <summary>
        /// Writes the time axis once for all waveforms, or once per waveform when
        /// ShowMultipleXColumns is set, and puts each waveform's raw samples in its own column.
        /// </summary>
        public void Visit<T>(AnalogWaveformDataItem<T> dataItem) where T : IConvertible
        {
            WriteTraceHeader(dataItem);
            WriteWaveformHeaders(dataItem.CustomHeaders);
            WriteWaveformHeaders(dataItem.CollectWaveformHeaders());
            using CsvColumnBuilder csvColumnBuilder = new CsvColumnBuilder(_dataIOSession, dataItem.ShowMultipleXColumns ? 1 : 0);
            var isFirstWaveform = true;
            foreach (AnalogWaveform<T> waveform in dataItem.WaveformData)
            {
                // The X column comes before the first waveform only, unless each waveform gets its
                // own axis.
                if (dataItem.ShowMultipleXColumns || isFirstWaveform)
                {
                    double timeOffset = waveform.PrecisionTiming.TimeOffset.TotalSeconds;
                    double sampleInterval = waveform.PrecisionTiming.SampleInterval.TotalSeconds;
                    // Every X column is as long as the longest waveform, so a shorter waveform
                    // leaves blank cells below its samples while the axis goes on; e.g. offset 0
                    // s, interval 0.001 s and a longest waveform of 3 samples give 0, 0.001,
                    // 0.002.
                    int maxSampleCount = dataItem.WaveformData.Max(x => x.SampleCount);
                    csvColumnBuilder.WriteColumn(Range(timeOffset, sampleInterval, maxSampleCount).ToArray());
                    isFirstWaveform = false;
                }
                csvColumnBuilder.WriteColumn(waveform.GetRawData());
            }
        }

        /// <summary>
        /// IQ data gets no trace header, only the timing and channel-name rows from
        /// CollectWaveformHeaders, followed by time, real and imaginary columns of equal length.
        /// </summary>
        public void Visit(IQDataItem dataItem)
        {
            WriteWaveformHeaders(dataItem.CollectWaveformHeaders());
            using CsvColumnBuilder csvColumnBuilder = new CsvColumnBuilder(_dataIOSession, 0);
            var timeOffset = dataItem.TimeOffset;
            var sampleInterval = dataItem.SampleInterval;
            var sampleCount = dataItem.NumberOfComplexSamples;
            dataItem.ExtractIQData(out float[] realData, out float[] imaginaryData);
            csvColumnBuilder.WriteColumn(Range(timeOffset, sampleInterval, sampleCount).ToArray());
            csvColumnBuilder.WriteColumn(realData);
            csvColumnBuilder.WriteColumn(imaginaryData);
        }

        /// <summary>
        /// All spectra share one frequency axis built from the first spectrum's start frequency and
        /// increment and sized to the longest spectrum, followed by one sample column per spectrum.
        /// </summary>
        public void Visit<T>(SpectrumWaveformDataItem<T> dataItem) where T : IConvertible
        {
            WriteTraceHeader(dataItem);
            // First throws on an empty WaveformData, after the trace header has already been
            // written.
            var spectrum = dataItem.WaveformData.First();
            WriteWaveformHeaders(dataItem.CustomHeaders);
            WriteWaveformHeaders(dataItem.CollectWaveformHeaders());
            using CsvColumnBuilder csvColumnBuilder = new CsvColumnBuilder(_dataIOSession, 0);
            csvColumnBuilder.WriteColumn(Range(spectrum.StartFrequency, spectrum.FrequencyIncrement, dataItem.WaveformData.Max(x => x.SampleCount)).ToArray());
            foreach (var waveform in dataItem.WaveformData)
            {
                csvColumnBuilder.WriteColumn(waveform.Samples);
            }
        }

        /// <summary>
        /// Column headers, when present, go on one line; the rows are then written as label-value
        /// lines, or, when TransposeData is set, each row becomes a column headed by its label.
        /// </summary>
        public void Visit(TabularDataItem dataItem)
        {
            WriteHeader(dataItem);
            if (dataItem.ColumnHeaderWithUnit != null && dataItem.ColumnHeaderWithUnit.Any())
            {
                // A header with a unit becomes "Name (unit)", e.g. ("Power", "dBm") gives "Power
                // (dBm)"; a null or empty unit leaves the name alone.
                IEnumerable<string> tabularHeaders = dataItem.ColumnHeaderWithUnit.Select(x => string.IsNullOrEmpty(x.Item2) ? x.Item1 : string.Format("{0} ({1})", x.Item1, x.Item2));
                _dataIOSession.WriteLine(string.Join(_listSeparator, tabularHeaders));
            }
            if (!dataItem.TransposeData)
            {
                WriteWaveformHeaders(dataItem.TabularData);
                return;
            }
            using CsvColumnBuilder csvColumnBuilder = new CsvColumnBuilder(_dataIOSession, 0);
            foreach (TabularDataItemRow tabularData in dataItem.TabularData)
            {
                csvColumnBuilder.WriteColumn(TransposeTabularRow(tabularData));
            }
        }
        /// <summary>
        /// Writes the section's own header, then each child in order through this same visitor,
        /// then a blank line that ends the section.
        /// </summary>
        public void Visit(SectionHeaderDataItem dataItem)
        {
            WriteHeader(dataItem);
            dataItem.Child.ForEach(x => x.Accept(this));
            _dataIOSession.WriteLine();
        }

        public void Visit(ComplexSingleArrayDataItem dataItem)
        {
            WriteTraceHeader(dataItem);
            // Each custom header value is followed by an empty cell, so one value spans the real
            // and imaginary columns of its waveform; e.g. values A, B become A, "", B, "".
            IEnumerable<TabularDataItemRow> localHeaders = dataItem.CustomHeaders.Select(x => new TabularDataItemRow(x.RowHeader, x.RowValues.SelectMany(y => new string?[2] { y, string.Empty }).ToArray(), x.Unit));
            WriteWaveformHeaders(localHeaders);
            WriteWaveformHeaders(dataItem.CollectWaveformHeaders());
            using CsvColumnBuilder csvColumnBuilder = new CsvColumnBuilder(_dataIOSession, 1);
            foreach (GenericWaveform<ComplexSingle> waveform in dataItem.WaveformData)
            {
                csvColumnBuilder.WriteColumn(waveform.Samples.Select(x => x.Real).ToArray());
                csvColumnBuilder.WriteColumn(waveform.Samples.Select(x => x.Imaginary).ToArray());
            }
        }

        /// <summary>
        /// Same layout as the plain complex array, except the frequency list is written as the
        /// first data column, ahead of the real and imaginary pairs.
        /// </summary>
        public void Visit(ComplexSingleArrayWithFrequencyListDataItem dataItem)
        {
            WriteTraceHeader(dataItem);
            IEnumerable<TabularDataItemRow> localHeaders = dataItem.CustomHeaders.Select(x => new TabularDataItemRow(x.RowHeader, x.RowValues.SelectMany(y => new string?[2] { y, string.Empty }).ToArray(), x.Unit));
            WriteWaveformHeaders(localHeaders);
            WriteWaveformHeaders(dataItem.CollectWaveformHeaders());
            using CsvColumnBuilder csvColumnBuilder = new CsvColumnBuilder(_dataIOSession, 1);
            csvColumnBuilder.WriteColumn(dataItem.FrequencyListAttribute.CurrentValue);
            foreach (GenericWaveform<ComplexSingle> waveform in dataItem.WaveformData)
            {
                csvColumnBuilder.WriteColumn(waveform.Samples.Select(x => x.Real).ToArray());
                csvColumnBuilder.WriteColumn(waveform.Samples.Select(x => x.Imaginary).ToArray());
            }
        }

        /// <summary>
        /// Writes an X column and a Y column for each point waveform, with each custom header value
        /// spread over its pair as for complex arrays.
        /// </summary>
        public void Visit(PointsArrayDataItem dataItem)
        {
            WriteTraceHeader(dataItem);
            IEnumerable<TabularDataItemRow> localHeaders = dataItem.CustomHeaders.Select(x => new TabularDataItemRow(x.RowHeader, x.RowValues.SelectMany(y => new string?[2] { y, string.Empty }).ToArray(), x.Unit));
            WriteWaveformHeaders(localHeaders);
            WriteWaveformHeaders(dataItem.CollectWaveformHeaders());
            using CsvColumnBuilder csvColumnBuilder = new CsvColumnBuilder(_dataIOSession, 1);
            foreach (PointWaveform item in dataItem.PointsData)
            {
                csvColumnBuilder.WriteColumn(item.Samples.Select(x => x.X).ToArray());
                csvColumnBuilder.WriteColumn(item.Samples.Select(x => x.Y).ToArray());
            }
        }

        /// <summary>
        /// Like the plain points array, but the frequency list comes first as its own data column.
        /// </summary>
        public void Visit(PointsArrayWithFrequencyListDataItem dataItem)
        {
            WriteTraceHeader(dataItem);
            IEnumerable<TabularDataItemRow> localHeaders = dataItem.CustomHeaders.Select(x => new TabularDataItemRow(x.RowHeader, x.RowValues.SelectMany(y => new string?[2] { y, string.Empty }).ToArray(), x.Unit));
            WriteWaveformHeaders(localHeaders);
            WriteWaveformHeaders(dataItem.CollectWaveformHeaders());
            using CsvColumnBuilder csvColumnBuilder = new CsvColumnBuilder(_dataIOSession, 1);
            csvColumnBuilder.WriteColumn(dataItem.FrequencyListAttribute.CurrentValue);
            foreach (PointWaveform item in dataItem.PointsData)
            {
                csvColumnBuilder.WriteColumn(item.Samples.Select(x => x.X).ToArray());
                csvColumnBuilder.WriteColumn(item.Samples.Select(x => x.Y).ToArray());
            }
        }

        /// <summary>
        /// Every CsvColumnBuilder must already have been disposed, since it writes its buffered
        /// rows to this stream.
        /// </summary>
        public void Dispose()
        {
            _dataIOSession.Flush();
            _dataIOSession.Dispose();
        }

        /// <summary>
        /// Each value is computed from its index as start + interval × i rather than by repeated
        /// addition, so rounding error does not build up along the axis; zero or negative steps
        /// yield nothing.
        /// </summary>
        private static IEnumerable<double> Range(double start, double interval, int steps)
        {
            for (var i1 = 0; i1 < steps; ++i1)
                yield return start + interval * i1;
        }

        /// <summary>
        /// Builds the cells of one transposed column: the label, with " (unit)" appended when a
        /// unit is set, followed by the row's values.
        /// </summary>
        private IEnumerable<string> TransposeTabularRow(TabularDataItemRow elementItemRow)
        {
            List<string> collection = new List<string>();
            var str = !string.IsNullOrEmpty(elementItemRow.Unit) ? string.Format("{0} ({1})", elementItemRow.RowHeader, elementItemRow.Unit) : elementItemRow.RowHeader;
            collection.Add(str);
            collection.AddRange(elementItemRow.RowValues);
            return collection;
        }

        /// <summary>
        /// The first cell reads "Trace", e.g. source "Spectrum 1" with separator "," gives
        /// "Trace,Spectrum 1"; for an empty source no line is written, but the annotations still
        /// follow.
        /// </summary>
        private void WriteTraceHeader(IDataItem dataItem)
        {
            if (!string.IsNullOrEmpty(dataItem.Source))
                _dataIOSession.WriteLine("Trace" + _listSeparator + dataItem.Source);
            WriteAnnotations(dataItem);
        }

        /// <summary>
        /// Like WriteTraceHeader, but the source is written alone as a plain title line.
        /// </summary>
        private void WriteHeader(IDataItem dataItem)
        {
            if (!string.IsNullOrEmpty(dataItem.Source))
                _dataIOSession.WriteLine(dataItem.Source);
            WriteAnnotations(dataItem);
        }

        /// <summary>
        /// Title annotations are written before all others, each value on its own line; within each
        /// group the list order is kept.
        /// </summary>
        private void WriteAnnotations(IDataItem dataItem)
        {
            IList<KeyValuePair<AnnotationKey, string>> annotations = dataItem.Annotations;
            annotations.Where(x => x.Key == AnnotationKey.Title).ForEach(x =>
            {
                _dataIOSession.WriteLine(x.Value);
            });
            annotations.Where(x => x.Key != AnnotationKey.Title).ForEach(x =>
            {
                _dataIOSession.WriteLine(x.Value);
            });
        }

        /// <summary>
        /// Writes one line per row, with the label and any " (unit)" in the first cell and then the
        /// values; e.g. label "Interval", unit "s", values 1 and 2 with "," give "Interval
        /// (s),1,2".
        /// </summary>
        private void WriteWaveformHeaders(IEnumerable<TabularDataItemRow> dataItemHeaders)
        {
            dataItemHeaders.ForEach(x =>
            {
                if (string.IsNullOrEmpty(x.Unit))
                    _dataIOSession.WriteLine("{1}{0}{2}", _listSeparator, x.RowHeader, string.Join(_listSeparator, x.RowValues));
                else
                    _dataIOSession.WriteLine("{1} ({3}){0}{2}", _listSeparator, x.RowHeader, string.Join(_listSeparator, x.RowValues), x.Unit);
            });
        }

        /// <summary>
        /// This class creates the data for a whole .csv file by combining the waveforms of each column into strings.
        /// For this reason the column order is important, as well as the waveform length of the waveforms in a column.
        /// The .csv file is written to disk during the dispose.
        /// If several columns need to be build the columns are appended to the right.
        /// If a dataset is shorter than the other datasets, the remaining columns are empty.
        /// <remarks>Use CsvColumnBuilder after writing all the other rows.</remarks>
        /// </summary>
        private sealed class CsvColumnBuilder : IDisposable
        {
            private readonly StreamWriter _stream;
            /// <summary>
            /// One buffered output line per data row; row i holds the i-th sample of every column
            /// written so far.
            /// </summary>
            private readonly List<StringBuilder> _rows;
            /// <summary>
            /// Counts the columns already present, including the starting offset; new rows are
            /// prefilled with this many separators so their later cells line up.
            /// </summary>
            private int _numberOfColumns;

            public CsvColumnBuilder(StreamWriter stream, int startingColumn = 1)
            {
                _stream = stream;
                _rows = new List<StringBuilder>();
                _numberOfColumns = startingColumn;
            }

            /// <summary>
            /// Appends one cell per sample to the first rows, then an empty cell to every longer
            /// row, so all rows keep the same column count; each cell ends in a separator, so rows
            /// end with a trailing one.
            /// </summary>
            public void WriteColumn<T>(IEnumerable<T> data) where T : IConvertible
            {
                // Reuses the sequence when it already is an array, so it is enumerated at most
                // once.
                var samples = data as T[] ?? data.ToArray();
                ResizeColumnToWrite(samples.Length);
                for (int i = 0; i < samples.Length; i++)
                {
                    // Without a format provider the sample is formatted with the current culture,
                    // as the separator is.
                    _rows[i].AppendFormat("{0}{1}", samples[i], CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                }
                //Empty columns need to be added for waveforms that are shorter than the maximum waveform length
                for (int i = samples.Length; i < _rows.Count; i++)
                {
                    _rows[i].Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                }
                _numberOfColumns++;
            }

            /// <summary>
            /// Appends the buffered rows after whatever the stream already holds; the shared stream
            /// stays open.
            /// </summary>
            public void Dispose()
            {
                _rows.ForEach(x => _stream.WriteLine(x.ToString()));
            }

            /// <summary>
            /// Adds rows only when the new column is longer than every earlier one; e.g. after 2
            /// columns of 3 rows, a 5-sample column adds 2 rows that each start with two
            /// separators, so its values land in the third column.
            /// </summary>
            private void ResizeColumnToWrite(int requiredElements)
            {
                var resizeAmount = requiredElements - _rows.Count;
                if (resizeAmount <= 0)
                    return;
                var existingColumns = new StringBuilder(_numberOfColumns);
                for (int i = 0; i < _numberOfColumns; i++)
                {
                    existingColumns.Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                }
                for (int i = 0; i < resizeAmount; i++)
                {
                    _rows.Add(new StringBuilder(existingColumns.ToString()));
                }
            }
        }
    }
}
