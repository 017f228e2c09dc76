// Stand-in for the host framework's update strategy that view-model attributes are created for.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The party (usually the instrument) on whose behalf view-model attributes update their model attributes.
    /// </summary>
    public interface IAttributeUpdateStrategy
    {
    }
}
