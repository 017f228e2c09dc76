// Stand-in for a pin of the pin map.
namespace NationalInstruments.Semiconductor.Specifications
{
    /// <summary>
    /// A pin of the pin map.
    /// </summary>
    public interface IPin
    {
        /// <summary>
        /// The pin's name.
        /// </summary>
        string Name { get; }
    }
}
