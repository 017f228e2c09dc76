// Stand-in for the host framework's marker of instrument views.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Marks a view that shows part of an instrument panel.
    /// </summary>
    public interface IInstrumentView
    {
        /// <summary>
        /// Gets the view model of the instrument the view shows.
        /// </summary>
        IInstrumentViewModel InstrumentViewModel { get; }
    }
}
