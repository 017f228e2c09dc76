// Stand-in for the host framework's metric prefixes; the value is the power of ten.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// A metric prefix; the value is its power of ten.
    /// </summary>
    public enum MetricPrefix
    {
        /// <summary>
        /// Pico, 1e-12.
        /// </summary>
        EqualsPico = -12,

        /// <summary>
        /// Nano, 1e-9.
        /// </summary>
        EqualsNano = -9,

        /// <summary>
        /// Micro, 1e-6.
        /// </summary>
        EqualsMicro = -6,

        /// <summary>
        /// Milli, 1e-3.
        /// </summary>
        EqualsMilli = -3,

        /// <summary>
        /// No prefix, 1.
        /// </summary>
        EqualsUnity = 0,

        /// <summary>
        /// Kilo, 1e3.
        /// </summary>
        EqualsKilo = 3,

        /// <summary>
        /// Mega, 1e6.
        /// </summary>
        EqualsMega = 6,

        /// <summary>
        /// Giga, 1e9.
        /// </summary>
        EqualsGiga = 9,
    }
}
