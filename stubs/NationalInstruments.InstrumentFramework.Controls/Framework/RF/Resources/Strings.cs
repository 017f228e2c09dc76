// Stand-in for the host framework's RF string resources.
namespace NationalInstruments.InstrumentFramework.RF.Resources
{
    /// <summary>
    /// Strings of the RF instruments.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Gets the file dialog filter name for all files.
        /// </summary>
        public static string AllFiles => "All Files";

        /// <summary>
        /// Gets the calibration history menu entry.
        /// </summary>
        public static string History => "History";

        /// <summary>
        /// Gets the self calibration menu entry.
        /// </summary>
        public static string SelfCalibrateLabel => "Self Calibrate";

        /// <summary>
        /// Gets the self calibration range menu entry.
        /// </summary>
        public static string SelfCalibrateRangeLabel => "Self Calibrate Range";
    }
}
