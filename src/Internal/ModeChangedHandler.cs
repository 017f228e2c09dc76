/*
 * Memento updater that switches the memento to a new mode; unlike the add and remove handlers, it
 * leaves the undo/redo stacks untouched.
 */
using NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ModeChangedHandler : IMementoUpdater
    {
        public ModeChangedHandler(string newMode)
        {
            _newMode = newMode;
        }

        public IAttributeSource ApplyUpdate(IInstrument instrument, NationalInstruments.InstrumentFramework.IInstrumentMemento memento)
        {
            // The cast throws unless the memento is this namespace's IInstrumentMemento.
            return ((IInstrumentMemento)memento).HandleModeChanged(_newMode);
        }

        private readonly string _newMode;
    }
}
