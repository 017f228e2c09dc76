/*
 * Splits a capture into one file per enabled measurement of the active mode. UpdateFileList must
 * run before CreateCaptureStrategy, because it fills the map from each measurement to its cleaned
 * file name. The strategy then receives those names joined with the directory.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class MeasurementPartitionOption : IPartitionOption
    {
        private readonly IMode _activeMode;
        private IDictionary<IMeasurement, string> _fileNamesDictionary;

        public MeasurementPartitionOption(IMode activeMode)
        {
            _activeMode = activeMode;
        }

        public void UpdateFileList(string timeStamp, string filePrefix, string fileType)
        {
            var appendTimeStamp = new System.Func<string, string>(filename => filePrefix + timeStamp + filename + fileType);
            // The name is prefix + timestamp + short name + file type, e.g. "Run_", "T1", "ACP"
            // and ".csv" give "Run_T1ACP.csv"; the same measurement appearing twice makes
            // ToDictionary throw.
            _fileNamesDictionary = _activeMode.EnabledMeasurements
                .Select(measurement => new KeyValuePair<IMeasurement, string>(measurement, DataCaptureConfigurationUtility.RemoveUnsupportedFileNameCharacters(appendTimeStamp(measurement.ShortName))))
                .ToDictionary(x => x.Key, y => y.Value);
        }

        public IDataCaptureStrategy CreateCaptureStrategy(string fileDirectory)
        {
            return new PerMeasurementDataCaptureStrategy(
                _fileNamesDictionary.ToDictionary(x => x.Key, y => Core.IO.LongPath.Combine(fileDirectory, y.Value)),
                new DataCaptureSelectionOptions()
                );
        }
    }
}
