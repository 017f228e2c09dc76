/*
 * Memento updater that removes a named mode, clearing the instrument's undo/redo stacks first, as
 * the add handler does.
 */
using NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ModeRemovedHandler : IMementoUpdater
    {
        public ModeRemovedHandler(string modeToRemove)
        {
            _modeToRemove = modeToRemove;
        }

        public IAttributeSource ApplyUpdate(IInstrument instrument, NationalInstruments.InstrumentFramework.IInstrumentMemento memento)
        {
            UndoRedo.ClearUndoRedoStacks(instrument);

            // Returns the memento's attribute source after removal; the cast throws unless the
            // memento is this namespace's IInstrumentMemento.
            return ((IInstrumentMemento)memento).HandleModeRemoved(_modeToRemove);
        }

        private readonly string _modeToRemove;
    }
}
