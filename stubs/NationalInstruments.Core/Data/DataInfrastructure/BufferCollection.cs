// Stand-in for the host data infrastructure's collection of buffers.
using System.Collections.ObjectModel;

namespace NationalInstruments.DataInfrastructure
{
    /// <summary>
    /// The buffers of the data shown against one mapper.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    public sealed class BufferCollection<T> : Collection<Buffer<T>>
    {
    }
}
