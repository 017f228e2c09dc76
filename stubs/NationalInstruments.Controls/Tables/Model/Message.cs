// Stand-in for the host table control's message about a table item.
namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// A message about an item of a table.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public class Message<T> : IMessage<T>
    {
    }
}
