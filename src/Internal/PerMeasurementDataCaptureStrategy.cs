using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Strategy for saving of data capture item nodes into multiple csv files based on Measurements.
    /// </summary>
    internal sealed class PerMeasurementDataCaptureStrategy : BaseDataCaptureStrategy
    {
        /// <summary>
        /// There is one entry per measurement, and the string value is the full output path for
        /// that measurement's file.
        /// </summary>
        private readonly IReadOnlyDictionary<IMeasurement, string> _measurementFilePathDictionary;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PerMeasurementDataCaptureStrategy"/> class.
        /// </summary>
        /// <param name="measurementFilePathDictionary">The dictionary of Measurement and the file path to save the data to.</param>
        /// <param name="captureOptions">The selection of capture data options chosen by the user.</param>
        public PerMeasurementDataCaptureStrategy(IReadOnlyDictionary<IMeasurement, string> measurementFilePathDictionary,  DataCaptureSelectionOptions captureOptions)
            : base(captureOptions)
        {
            _measurementFilePathDictionary = measurementFilePathDictionary;
        }

        /// <summary>
        /// Interfaces to the per measurement csv saving method -
        /// exhaustively writes measurement information down to each trace's results consecutively onto a csv file associated with that measurement.
        /// </summary>
        /// <param name="createCsvDataCaptureVisitorDelegate">The csv data capture visitor delegate.</param>
        public override void Save(Func<string, ICaptureDataVisitor> createCsvDataCaptureVisitorDelegate)
        {
            foreach (var measurementFilePath in _measurementFilePathDictionary)
            {
                // First throws if a dictionary key has no matching capture item, so every key must
                // be present in the mode's MeasurementCaptureItems.
                var measurementItem = InstrumentCaptureItem.ModeCaptureItem.MeasurementCaptureItems.First(x => x.Measurement == measurementFilePath.Key);
                // A new visitor, and so a new file, is opened for each dictionary entry and is
                // disposed before the next one opens.
                using (var captureDataVisitor = createCsvDataCaptureVisitorDelegate(measurementFilePath.Value))
                {
                    // Write the report for the configuration of the mode and measurement
                    WriteModeAndMeasurementConfiguration(captureDataVisitor, measurementFilePath.Key, measurementItem.MeasurementConfiguration);

                    WriteScalarResults(captureDataVisitor, measurementItem.ResultsDataCaptureItem);

                    // The array is materialised once so the marker table and the traces read the
                    // same items.
                    var traceCaptureItems = measurementItem.TraceCaptureItems.ToArray();
                    WriteMarkerTable(captureDataVisitor, traceCaptureItems);

                    // The prefix is empty because this file holds a single measurement, so trace
                    // names need no measurement qualifier.
                    WriteTraces(captureDataVisitor, string.Empty, traceCaptureItems);
                }
            }
        }
    }
}
