// Stand-in for the host framework's information about one value of an enum attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Holds the display text and state of one enum value.
    /// </summary>
    public class EnumValueInformation : IEnumValueInformation
    {
        /// <summary>
        /// Creates the information of an enabled value with the given text.
        /// </summary>
        public EnumValueInformation(string valueAsString)
        {
            this.ValueAsString = valueAsString;
            this.Enabled = true;
        }

        /// <summary>
        /// Creates a copy of other information.
        /// </summary>
        public EnumValueInformation(IEnumValueInformation other)
        {
            this.ValueAsString = other.ValueAsString;
            this.Enabled = other.Enabled;
        }

        /// <inheritdoc/>
        public string ValueAsString { get; set; }

        /// <inheritdoc/>
        public bool Enabled { get; }

        /// <summary>
        /// Returns the display text.
        /// </summary>
        public override string ToString()
        {
            return this.ValueAsString;
        }
    }
}
