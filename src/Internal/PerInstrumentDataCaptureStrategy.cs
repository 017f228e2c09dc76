using System;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Strategy for saving of all data capture item nodes into single csv file.
    /// </summary>
    /// <threadsafety static="private">meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal sealed class PerInstrumentDataCaptureStrategy : BaseDataCaptureStrategy
    {
        private readonly string _filePath;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PerInstrumentDataCaptureStrategy"/> class.
        /// </summary>
        /// <param name="filePath">The file path to save data to.</param>
        /// <param name="captureOptions">Capture Selection options by the user from the data capture configuration toolwindow</param>
        public PerInstrumentDataCaptureStrategy(string filePath, DataCaptureSelectionOptions captureOptions)
            : base(captureOptions)
        {
            // Every section of the report goes to this one path, because one visitor is opened and
            // shared for the whole save.
            _filePath = filePath;
        }

        /// <summary>
        /// Interfaces to the per instrument csv saving method -
        /// exhaustively writes instrument information down to each trace's results consecutively onto a single csv file.
        /// </summary>
        /// <param name="createCsvDataCaptureVisitorDelegate">The csv data capture visitor delegate.</param>
        public override void Save(Func<string, ICaptureDataVisitor> createCsvDataCaptureVisitorDelegate)
        {
            // Disposing the visitor closes the single file, so every write below must happen
            // inside this block.
            using (var captureDataVisitor = createCsvDataCaptureVisitorDelegate(_filePath))
            {
                // Write the report for the configuration of the active mode
                WriteModeConfiguration(captureDataVisitor);

                // Iterate through each measurement and write out the scalar results and waveform data
                foreach (var item in InstrumentCaptureItem.ModeCaptureItem.MeasurementCaptureItems)
                {
                    // Each measurement's configuration is written directly before its scalar
                    // results, which keeps the pair together in the file.
                    WriteMeasurementConfiguration(captureDataVisitor, item.Measurement, item.MeasurementConfiguration);
                    WriteScalarResults(captureDataVisitor, item.ResultsDataCaptureItem);
                }

                // The marker table covers all traces of all measurements at once, so it comes
                // after every scalar section and before any trace data.
                var traceCaptureItems = InstrumentCaptureItem.ModeCaptureItem.MeasurementCaptureItems.SelectMany(x => x.TraceCaptureItems).ToArray();
                WriteMarkerTable(captureDataVisitor, traceCaptureItems);

                // Iterate through each measurement and write out the result markers and traces
                foreach (var item in InstrumentCaptureItem.ModeCaptureItem.MeasurementCaptureItems)
                {
                    // The measurement short name is passed here because traces from several
                    // measurements share one file; the per-measurement and per-trace strategies
                    // pass an empty string instead.
                    WriteTraces(captureDataVisitor, item.Measurement.ShortName, item.TraceCaptureItems.ToArray());
                }
            }
        }
    }
}
