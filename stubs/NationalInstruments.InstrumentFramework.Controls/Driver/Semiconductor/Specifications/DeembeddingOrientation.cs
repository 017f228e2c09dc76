// Stand-in for the pin map's orientation of a de-embedding table on a connection.
namespace NationalInstruments.Semiconductor.Specifications
{
    /// <summary>
    /// Which side of a de-embedding network faces the device under test.
    /// </summary>
    public enum DeembeddingOrientation
    {
        /// <summary>
        /// The pin side faces the device under test.
        /// </summary>
        PinTowardsDUT
    }
}
