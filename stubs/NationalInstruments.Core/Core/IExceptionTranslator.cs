// Stand-in for the host's exception translator, which turns driver exceptions into user messages.
namespace NationalInstruments.Core
{
    /// <summary>
    /// Turns exceptions of a driver into messages for the user.
    /// </summary>
    public interface IExceptionTranslator
    {
    }
}
