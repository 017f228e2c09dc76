using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core.IO;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// The partition option for saving capture data by trace.
    /// </summary>
    /// <threadsafety static="private">Multiple instances of the class should be able to run without issue.</threadsafety>
    internal sealed class TracePartitionOption : IPartitionOption
    {
        /// <summary>
        /// The enabled measurements and traces are read from this mode each time UpdateFileList is
        /// called, not once.
        /// </summary>
        private readonly IMode _activeMode;
        private IDictionary<ITrace, string> _fileNamesDictionary;

        public TracePartitionOption(IMode activeMode)
        {
            _activeMode = activeMode;
        }
        
        /// <inheritdoc/>
        public void UpdateFileList(string timeStamp, string filePrefix, string fileType)
        {
            // The parts are joined as prefix, timestamp, then name and extension, with no
            // separator added, so fileType must include its own dot.
            string AppendTimestamp(string filename) => filePrefix + timeStamp + filename + fileType;

            // Dictionary of traces to their filenames, useful for mapping trace to file path later on
            _fileNamesDictionary = (from measurement in _activeMode.EnabledMeasurements
                                   from trace in measurement.Traces
                                   where trace.Available && trace.SupportsDataCapture
                                   select new KeyValuePair<ITrace, string>(trace,
                                                                           DataCaptureConfigurationUtility.RemoveUnsupportedFileNameCharacters(AppendTimestamp(measurement.ShortName + "_" + trace.Label.RemoveAllWhiteSpace()))))
                                                                                         .ToDictionary(x => x.Key, y => y.Value);
        }

        /// <inheritdoc/>
        public IDataCaptureStrategy CreateCaptureStrategy(string fileDirectory)
        {
            // UpdateFileList must run first, otherwise _fileNamesDictionary is null and this
            // throws; fresh default selection options are used here.
            return new PerTraceDataCaptureStrategy(_fileNamesDictionary.ToDictionary(x => x.Key, y => LongPath.Combine(fileDirectory, y.Value)), new DataCaptureSelectionOptions());
        }
    }
}
