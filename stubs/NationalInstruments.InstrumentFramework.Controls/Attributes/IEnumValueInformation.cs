// Stand-in for the host framework's information about one value of an enum attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The display text and state of one enum value.
    /// </summary>
    public interface IEnumValueInformation
    {
        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        string ValueAsString { get; set; }

        /// <summary>
        /// Gets whether the value can be chosen.
        /// </summary>
        bool Enabled { get; }
    }
}
