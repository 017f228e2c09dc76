// Stand-in for the host control library's numeric control contract.
namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// A control that shows and edits a numeric value.
    /// </summary>
    /// <typeparam name="TValue">The value type.</typeparam>
    /// <typeparam name="TInterval">The type of the control's value steps.</typeparam>
    public interface INumericControl<TValue, TInterval>
    {
        /// <summary>
        /// Gets the value the control holds, including one being edited.
        /// </summary>
        TValue Value { get; }
    }
}
