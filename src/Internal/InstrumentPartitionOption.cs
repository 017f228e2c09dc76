/*
 * Puts a whole capture into one file named after the active mode. UpdateFileList builds the name
 * from prefix, timestamp, mode name and file type and then removes unsupported characters.
 * CreateCaptureStrategy places that file in the given directory, so it needs UpdateFileList to
 * have run first.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class InstrumentPartitionOption : IPartitionOption
    {
        private readonly IMode _activeMode;
        private string _fileName;

        public InstrumentPartitionOption(IMode activeMode)
        {
            _activeMode = activeMode;
        }

        public void UpdateFileList(string timeStamp, string filePrefix, string fileType)
        {
            _fileName = DataCaptureConfigurationUtility.RemoveUnsupportedFileNameCharacters(
                filePrefix + timeStamp + _activeMode.Name + fileType
            );
        }

        public IDataCaptureStrategy CreateCaptureStrategy(string fileDirectory)
        {
            return new PerInstrumentDataCaptureStrategy(
                Core.IO.LongPath.Combine(fileDirectory, _fileName),
                new DataCaptureSelectionOptions()
            );
        }
    }
}
