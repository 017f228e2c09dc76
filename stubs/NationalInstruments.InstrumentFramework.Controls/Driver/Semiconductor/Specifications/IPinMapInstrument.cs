// Stand-in for an instrument of the pin map.
namespace NationalInstruments.Semiconductor.Specifications
{
    /// <summary>
    /// An instrument of the pin map.
    /// </summary>
    public interface IPinMapInstrument
    {
        /// <summary>
        /// Returns the resource name the instrument is opened with.
        /// </summary>
        string GetResourceName();
    }
}
