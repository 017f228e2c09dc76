// Stand-in for the host's handler that a channel reports source search results to while it is configured.
namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// Receives what a channel finds while it looks for its device source.
    /// </summary>
    public sealed class SourceSearchNotificationHandler
    {
    }
}
