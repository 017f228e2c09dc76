// Stand-in for the host framework's validator of channel names.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Checks names given to channels.
    /// </summary>
    public interface INameValidator
    {
    }
}
