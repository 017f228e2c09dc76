// Stand-in for the host framework's control kinds for enum view-model attributes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The control that shows an enum view-model attribute.
    /// </summary>
    public enum EnumControlType
    {
        /// <summary>A combo box.</summary>
        ComboBox,

        /// <summary>Radio buttons.</summary>
        RadioButtons,
    }
}
