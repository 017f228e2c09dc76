// Stand-in for the host framework's units of a numeric value, with their labels.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The units of a numeric value and the labels shown for them.
    /// </summary>
    public interface IUnits : IConfigurationExchange
    {
        /// <summary>
        /// Gets the symbol of the base unit, such as "Hz" or "dBm".
        /// </summary>
        string BaseUnits { get; }

        /// <summary>
        /// Gets the units as shown after a value, such as "dBm/Hz".
        /// </summary>
        string FormattedUnits { get; }

        /// <summary>
        /// Gets the units as shown in a label, such as an axis label.
        /// </summary>
        string UnitsLabel { get; }

        /// <summary>
        /// Copies the settings of other units into these units.
        /// </summary>
        void DeepCopy(IUnits other);

        /// <summary>
        /// Returns an independent copy of these units.
        /// </summary>
        IUnits Duplicate();
    }
}
