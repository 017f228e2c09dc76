// Stand-in for the host framework's display settings of an instrument without display options.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Display settings that hold nothing.
    /// </summary>
    public sealed class EmptyDisplaySettings
    {
    }
}
