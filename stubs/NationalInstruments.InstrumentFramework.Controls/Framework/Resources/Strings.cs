// Stand-in for the host framework's shared string resources.
namespace NationalInstruments.InstrumentFramework.Resources
{
    /// <summary>
    /// Shared strings of the instrument framework.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Gets the unit of angles.
        /// </summary>
        public static string AngleDegrees => "degrees";

        /// <summary>
        /// Gets the label of the auto scale setting.
        /// </summary>
        public static string AutoScale => "Auto Scale";

        /// <summary>
        /// Gets the text between the parts of a capture file name.
        /// </summary>
        public static string DataCaptureGroupNameSeparator => " - ";

        /// <summary>
        /// Gets the decibel unit name.
        /// </summary>
        public static string Db => "dB";

        /// <summary>
        /// Gets the decibel axis label.
        /// </summary>
        public static string DbLabel => "dB";

        /// <summary>
        /// Gets the dBm axis label.
        /// </summary>
        public static string DbmLabel => "dBm";

        /// <summary>
        /// Gets the degrees axis label.
        /// </summary>
        public static string DegreesLabel => "Degrees";

        /// <summary>
        /// Gets the text shown for a missing value.
        /// </summary>
        public static string DoubleNullValueStringForCursorsAndMeasurements => "---";

        /// <summary>
        /// Gets the text of false.
        /// </summary>
        public static string False => "False";

        /// <summary>
        /// Gets the hardware calibration menu header.
        /// </summary>
        public static string HardwareCalibration => "Hardware Calibration";

        /// <summary>
        /// Gets the hertz unit.
        /// </summary>
        public static string Hz => "Hz";

        /// <summary>
        /// Gets the input channel type.
        /// </summary>
        public static string Input => "Input";

        /// <summary>
        /// Gets the error text for data that could not be loaded.
        /// </summary>
        public static string LoadDataErrorDescription => "The data could not be loaded. ";

        /// <summary>
        /// Gets the error text for a file that could not be loaded; {0} is the file name.
        /// </summary>
        public static string LoadFileErrorDescription => "The file {0} could not be loaded. ";

        /// <summary>
        /// Gets the text of off.
        /// </summary>
        public static string Off => "Off";

        /// <summary>
        /// Gets the ohms unit name.
        /// </summary>
        public static string OhmsFull => "Ohms";

        /// <summary>
        /// Gets the text of on.
        /// </summary>
        public static string On => "On";

        /// <summary>
        /// Gets the percent axis label.
        /// </summary>
        public static string PercentLabel => "Percent";

        /// <summary>
        /// Gets the percent sign.
        /// </summary>
        public static string PercentSign => "%";

        /// <summary>
        /// Gets the seconds unit.
        /// </summary>
        public static string S => "s";

        /// <summary>
        /// Gets the siemens unit name.
        /// </summary>
        public static string SiemensLabel => "Siemens";

        /// <summary>
        /// Gets the text of success.
        /// </summary>
        public static string Success => "Success";

        /// <summary>
        /// Gets the text of true.
        /// </summary>
        public static string True => "True";

        /// <summary>
        /// Gets the volts unit.
        /// </summary>
        public static string V => "V";

        /// <summary>
        /// Gets the label of the Y axis maximum lock.
        /// </summary>
        public static string YAxisMaxLockToReference => "Y Axis Max Lock To Reference";

        /// <summary>
        /// Gets the label of the Y axis maximum.
        /// </summary>
        public static string YAxisMaximumValue => "Y Axis Maximum Value";

        /// <summary>
        /// Gets the label of the Y axis range.
        /// </summary>
        public static string YAxisRange => "Y Axis Range";
    }
}
