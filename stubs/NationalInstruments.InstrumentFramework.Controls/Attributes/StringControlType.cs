// Stand-in for the host framework's control kinds for string view-model attributes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The control that shows a string view-model attribute.
    /// </summary>
    public enum StringControlType
    {
        /// <summary>A name field.</summary>
        Name,

        /// <summary>Plain text.</summary>
        DisplayAsPlainText,
    }
}
