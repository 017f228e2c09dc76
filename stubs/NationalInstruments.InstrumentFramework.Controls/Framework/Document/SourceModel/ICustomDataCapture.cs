// Stand-in for the host framework's contract of instruments that capture their own data.
namespace NationalInstruments.InstrumentFramework.Document.SourceModel
{
    using System.Threading.Tasks;
    using NationalInstruments.Composition;

    /// <summary>
    /// An instrument that writes its data capture files itself.
    /// </summary>
    public interface ICustomDataCapture
    {
        /// <summary>
        /// Writes the capture files into the directory.
        /// </summary>
        Task PerformCustomDataCaptureAsync(ICompositionHost host, string dataCaptureDirectory, string prefixToFilePaths, DataCaptureFormat dataFormat);

        /// <summary>
        /// Gets the message shown after a capture in the format; empty for none.
        /// </summary>
        string GetCustomDataCaptureNotificationPopupMessage(DataCaptureFormat dataFormat);
    }
}
