// Stand-in for the host framework's queue of channel changes.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Orders channel additions and removals of an instrument.
    /// </summary>
    public interface IChannelQueueManager
    {
    }
}
