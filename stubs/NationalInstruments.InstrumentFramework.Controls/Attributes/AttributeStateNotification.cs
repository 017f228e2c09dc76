// Stand-in for the host framework's notification about the state of an attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// A notice that an attribute's state deserves attention; attributes without one report null.
    /// </summary>
    public class AttributeStateNotification
    {
    }
}
