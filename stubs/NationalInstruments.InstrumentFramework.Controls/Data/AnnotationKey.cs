// Stand-in for the host framework's keys of data capture annotations.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The kind of an annotation written with captured data.
    /// </summary>
    public enum AnnotationKey
    {
        /// <summary>
        /// The title of the captured item.
        /// </summary>
        Title,
    }
}
