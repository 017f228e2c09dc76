// Stand-in for the host data infrastructure's description of a value type.
namespace NationalInstruments.DataInfrastructure.Descriptors
{
    /// <summary>
    /// Describes a value type to the data infrastructure.
    /// </summary>
    /// <typeparam name="T">The described type.</typeparam>
    public interface IDataTypeDescriptor<T>
    {
    }
}
