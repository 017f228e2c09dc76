/*
 * Applies an update to an instrument memento for a given instrument and returns an attribute
 * source.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    public interface IMementoUpdater
    {
        IAttributeSource ApplyUpdate(IInstrument instrument, NationalInstruments.InstrumentFramework.IInstrumentMemento memento);
    }
}
