// Stand-in for the host framework's control kinds for boolean view-model attributes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The control that shows a boolean view-model attribute.
    /// </summary>
    public enum BooleanControlType
    {
        /// <summary>A check box.</summary>
        CheckBox,

        /// <summary>Radio buttons.</summary>
        RadioButton,

        /// <summary>A button.</summary>
        Button,
    }
}
