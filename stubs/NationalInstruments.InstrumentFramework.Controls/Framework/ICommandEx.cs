// Stand-in for the host framework's command interface.
namespace NationalInstruments.InstrumentFramework
{
    using System.Windows.Input;

    /// <summary>
    /// A command offered by an instrument view model.
    /// </summary>
    public interface ICommandEx : ICommand
    {
    }
}
