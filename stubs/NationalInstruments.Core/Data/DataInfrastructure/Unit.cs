// Stand-in for the host data infrastructure's unit of buffered values.
namespace NationalInstruments.DataInfrastructure
{
    /// <summary>
    /// Identifies the unit of the values in a buffer.
    /// </summary>
    public sealed class Unit
    {
    }
}
