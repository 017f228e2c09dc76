// Stand-in for the host framework's factory of driver attributes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates the attributes a driver exposes.
    /// </summary>
    public interface IDriverAttributeFactory
    {
    }
}
