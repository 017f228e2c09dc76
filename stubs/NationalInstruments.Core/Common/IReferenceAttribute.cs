// Stand-in for the host's marker of an attribute whose value is a reference to an item.
namespace NationalInstruments.Common
{
    /// <summary>
    /// An attribute whose value is a reference to an item of type <typeparamref name="TItem"/>.
    /// </summary>
    public interface IReferenceAttribute<TItem>
    {
    }
}
