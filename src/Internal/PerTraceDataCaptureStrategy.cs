using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Strategy for saving of data capture item nodes into multiple csv files based on Traces
    /// </summary>
    internal sealed class PerTraceDataCaptureStrategy : BaseDataCaptureStrategy
    {
        /// <summary>
        /// There is one entry per trace, and the string value is the full output path for that
        /// trace's file.
        /// </summary>
        private readonly IReadOnlyDictionary<ITrace, string> _traceFilePathDictionary;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PerTraceDataCaptureStrategy"/> class.
        /// </summary>
        /// <param name="traceFilePathDictionary">The dictionary of traces and the file path to save the data to.</param>
        /// <param name="captureOptions">The selection of capture data options chosen by the user.</param>
        public PerTraceDataCaptureStrategy(IReadOnlyDictionary<ITrace, string> traceFilePathDictionary, DataCaptureSelectionOptions captureOptions)
            : base(captureOptions)
        {
            _traceFilePathDictionary = traceFilePathDictionary;
        }

        /// <summary>
        /// Interfaces to the per trace csv saving method -
        /// writes each trace's results to a unique csv file
        /// </summary>
        /// <param name="createCsvDataCaptureVisitorDelegate">The csv data capture visitor delegate.</param>
        public override void Save(Func<string, ICaptureDataVisitor> createCsvDataCaptureVisitorDelegate)
        {
            foreach (var tracesFilePair in _traceFilePathDictionary)
            {
                // Find returns null when no capture item holds this trace, and the accesses to
                // Item1 and Item2 below then throw NullReferenceException.
                var captureItem = Find(InstrumentCaptureItem, tracesFilePair.Key);
                using (var captureDataVisitor = createCsvDataCaptureVisitorDelegate(tracesFilePair.Value))
                {
                    // Write the report for the configuration of the mode and measurement
                    WriteModeAndMeasurementConfiguration(captureDataVisitor, captureItem.Item1.Measurement, captureItem.Item1.MeasurementConfiguration);
                    // Every trace file repeats the owning measurement's configuration and scalar
                    // results, so two traces of the same measurement produce duplicate sections.
                    WriteScalarResults(captureDataVisitor, captureItem.Item1.ResultsDataCaptureItem);

                    // Write the marker table as well as the result waveform
                    var traces = new[] { captureItem.Item2 };
                    // The marker table and the waveform use a one-element array, so each file
                    // holds only this trace.
                    WriteMarkerTable(captureDataVisitor, traces);
                    WriteTraces(captureDataVisitor, string.Empty, traces);
                }
            }
        }
        /// <summary>
        /// finds the measurement's tabulate file and trace's waveform data file that is associated with the specified trace.
        /// The measurement's tabulate file contains scalar/array results and the traces are stored in a seperate csv file. 
        /// They are bundled up in a tuple so that they could be easily matched and be written to csv file sequentially.
        /// </summary>
        /// <param name="instrumentDataCaptureItem">The instrument data capture item.</param>
        /// <param name="trace">The trace which the file paths are to be acquired.</param>
        /// <returns>
        /// tuple containing csv file paths that information of each trace is written,
        /// as one tuple represents a csv file.
        /// </returns>
        private static Tuple<MeasurementDataCaptureItem, TraceDataCaptureItem> Find(InstrumentDataCaptureItem instrumentDataCaptureItem, ITrace trace)
        {
            // This flattens every measurement and trace pair and matches on reference equality of
            // Trace. It returns the first match, or null when there is none.
            return (from t in (from measurementDataItem in instrumentDataCaptureItem.ModeCaptureItem.MeasurementCaptureItems
                               from traceDataItem in measurementDataItem.TraceCaptureItems
                               select (measurementDataItem, traceDataItem))
                    where t.traceDataItem.Trace == trace
                    select Tuple.Create(t.measurementDataItem, t.traceDataItem)).FirstOrDefault();
        }
    }
}
