// Stand-in for the host framework's units enumeration.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The units values are shown in; several names share a unit.
    /// </summary>
    public enum Units
    {
        /// <summary>
        /// No unit.
        /// </summary>
        None,

        /// <summary>
        /// A count or other number without a unit.
        /// </summary>
        Unitless,

        /// <summary>
        /// An absolute number without a unit.
        /// </summary>
        Absolute,

        /// <summary>
        /// A ratio of two like quantities.
        /// </summary>
        Ratio,

        /// <summary>
        /// Frequency in hertz.
        /// </summary>
        Hertz,

        /// <summary>
        /// Frequency in hertz.
        /// </summary>
        Frequency,

        /// <summary>
        /// Frequency in megahertz.
        /// </summary>
        MHz,

        /// <summary>
        /// Time in seconds.
        /// </summary>
        Seconds,

        /// <summary>
        /// Time in seconds.
        /// </summary>
        SECONDS,

        /// <summary>
        /// Time in seconds.
        /// </summary>
        SecondsSimple,

        /// <summary>
        /// Time in seconds.
        /// </summary>
        Time,

        /// <summary>
        /// Time in microseconds.
        /// </summary>
        Microsecond,

        /// <summary>
        /// Length in meters.
        /// </summary>
        Meter,

        /// <summary>
        /// Angle in degrees.
        /// </summary>
        Degree,

        /// <summary>
        /// Angle in degrees.
        /// </summary>
        Degrees,

        /// <summary>
        /// Voltage in volts.
        /// </summary>
        Volts,

        /// <summary>
        /// Voltage squared.
        /// </summary>
        VoltsSquared,

        /// <summary>
        /// Peak-to-peak voltage.
        /// </summary>
        VoltsPeakToPeak,

        /// <summary>
        /// Current in amperes.
        /// </summary>
        Amps,

        /// <summary>
        /// Power in watts.
        /// </summary>
        Watts,

        /// <summary>
        /// Power on a linear scale, in watts.
        /// </summary>
        LinearPower,

        /// <summary>
        /// Ratio in decibels.
        /// </summary>
        dB,

        /// <summary>
        /// Ratio in decibels.
        /// </summary>
        Db,

        /// <summary>
        /// Ratio in decibels.
        /// </summary>
        Decibels,

        /// <summary>
        /// Power in decibels relative to one milliwatt.
        /// </summary>
        dBm,

        /// <summary>
        /// Power in decibels relative to one milliwatt.
        /// </summary>
        Dbm,

        /// <summary>
        /// Power in decibels relative to one milliwatt.
        /// </summary>
        DecibelMilliwatts,

        /// <summary>
        /// Power in decibels relative to one milliwatt.
        /// </summary>
        DecibelMilliWatts,

        /// <summary>
        /// Power in decibels relative to one milliwatt, shown against the reference level.
        /// </summary>
        DecibelMilliwattsWithReferenceLevel,

        /// <summary>
        /// Power density in decibels relative to one milliwatt per hertz.
        /// </summary>
        DecibelMilliWattsPerHertz,

        /// <summary>
        /// Power in decibels relative to one watt.
        /// </summary>
        DecibelWatt,

        /// <summary>
        /// Voltage in decibels relative to one volt.
        /// </summary>
        DecibelVolt,

        /// <summary>
        /// Voltage in decibels relative to one millivolt.
        /// </summary>
        DecibelMilliVolt,

        /// <summary>
        /// Voltage in decibels relative to one microvolt.
        /// </summary>
        DecibelMicroVolt,

        /// <summary>
        /// Percentage.
        /// </summary>
        Percent,

        /// <summary>
        /// Percentage.
        /// </summary>
        PERCENT,

        /// <summary>
        /// Percentage.
        /// </summary>
        PercentSimple,

        /// <summary>
        /// Percentage.
        /// </summary>
        Percentage,

        /// <summary>
        /// Percentage.
        /// </summary>
        PercentPerHundred,

        /// <summary>
        /// Frequency deviation of frequency modulation, in hertz.
        /// </summary>
        FM_FM,
    }
}
