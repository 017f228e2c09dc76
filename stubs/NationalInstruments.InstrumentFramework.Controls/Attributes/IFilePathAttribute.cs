// Stand-in for the host framework's file path attribute interface.
namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// An attribute that holds a file path and whether the file's content is valid.
    /// </summary>
    public interface IFilePathAttribute : IAttribute
    {
        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        string CurrentValue { get; set; }

        /// <summary>
        /// Gets whether the file's content was found valid.
        /// </summary>
        bool IsContentValid { get; }

        /// <summary>
        /// Records whether the file exists and whether its content is valid.
        /// </summary>
        void UpdateFilePathInformationAttribute(bool fileExists, bool contentValid);
    }
}
