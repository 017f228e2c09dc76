/*
 * Supplies a fixed label set at construction, and every GetLabel call returns that same stored
 * string.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn;

public class DefaultLabelStrategy : ILabelStrategy
{
    private readonly string _label;

    public DefaultLabelStrategy(string label)
    {
        _label = label;
    }

    public string GetLabel()
    {
        return _label;
    }
}
