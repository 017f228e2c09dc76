/*
 * Bundles one measurement with everything captured for it: its configuration table, its results,
 * its traces and a visibility flag. All of these except the flag are set once in the constructor,
 * and the trace sequence is kept as it was passed in.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class MeasurementDataCaptureItem : IDataCaptureItem
    {
        public MeasurementDataCaptureItem(IMeasurement measurement, TabularDataItem measurementConfiguration, ResultsDataCaptureItem resultsDataCaptureItem, IEnumerable<TraceDataCaptureItem> traceCaptureItems)
        {
            Measurement = measurement;
            MeasurementConfiguration = measurementConfiguration;
            this.ResultsDataCaptureItem = resultsDataCaptureItem;
            TraceCaptureItems = traceCaptureItems;
        }

        public IMeasurement Measurement { get; private set; }

        public TabularDataItem MeasurementConfiguration { get; private set; }

        public ResultsDataCaptureItem ResultsDataCaptureItem { get; private set; }

        public IEnumerable<TraceDataCaptureItem> TraceCaptureItems { get; private set; }

        public bool IsVisible { get; set; }
    }
}
