// Stand-in for the host framework's marker of instrument views.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Marks a view that shows part of an instrument panel.
    /// </summary>
    public interface IInstrumentView
    {
    }
}
