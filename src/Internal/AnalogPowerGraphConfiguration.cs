using NationalInstruments.InstrumentFramework.Plugins;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents a class which displays the Power value of the graph.
    /// </summary>
    internal sealed class AnalogPowerGraphConfiguration : BasePowerGraphConfiguration
    {
        /// <summary>
        /// The X axis is in seconds with 4 digits, matching the other analog waveform traces. Units
        /// default to dBm unless the caller passes another unit.
        /// </summary>
        public AnalogPowerGraphConfiguration(double defaultRange, IDoubleAttribute referenceLevelResultAttribute, Units unit = Units.DecibelMilliwatts)
            : base(defaultRange, referenceLevelResultAttribute, unit, new AnalogDoubleXAxisGraphConfiguration(Units.Seconds, 4))
        {
        }
    }
}
