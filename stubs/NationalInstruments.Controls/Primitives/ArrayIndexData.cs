// Stand-in for the host framework's reference to an element of an array control.
namespace NationalInstruments.InstrumentFramework.Controls.Primitives
{
    /// <summary>
    /// Identifies an element of an array shown in an array control, passed as the parameter of its commands.
    /// </summary>
    public class ArrayIndexData
    {
        /// <summary>
        /// Creates the reference to the element at the index.
        /// </summary>
        public ArrayIndexData(int index)
        {
            this.Index = index;
        }

        /// <summary>
        /// Gets the index of the element.
        /// </summary>
        public int Index { get; }
    }
}
