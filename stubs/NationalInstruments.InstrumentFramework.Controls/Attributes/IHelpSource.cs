// Stand-in for the host framework's help source of an attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Names the help that describes an attribute.
    /// </summary>
    public interface IHelpSource
    {
        /// <summary>
        /// Gets the help topic; empty when none was given.
        /// </summary>
        string Topic { get; }
    }
}
