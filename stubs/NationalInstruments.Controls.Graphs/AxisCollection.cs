// Stand-in for the host graph's axis collection.
using System.Collections.ObjectModel;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// The axes of a cartesian graph.
    /// </summary>
    public class AxisCollection : Collection<ICartesianAxis>
    {
    }
}
