// Stand-in for the host graph's cartesian axis contract.
namespace NationalInstruments.Controls
{
    /// <summary>
    /// An axis of a cartesian graph.
    /// </summary>
    public interface ICartesianAxis
    {
    }
}
