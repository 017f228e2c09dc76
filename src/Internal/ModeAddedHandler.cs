/*
 * Memento updater that clears the instrument's undo/redo history and then has the memento add a
 * mode, passing along an exchange configuration string that defaults to empty.
 */
using NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ModeAddedHandler : IMementoUpdater
    {
        public ModeAddedHandler(string modeToAdd, string sfpOnlyAttributesExchangeConfiguration = "")
        {
            _modeToAdd = modeToAdd;
            _sfpOnlyAttributesExchangeConfiguration = sfpOnlyAttributesExchangeConfiguration;
        }

        public IAttributeSource ApplyUpdate(IInstrument instrument, NationalInstruments.InstrumentFramework.IInstrumentMemento memento)
        {
            // Runs before the memento changes, so no undo entry from before the mode addition
            // survives it.
            UndoRedo.ClearUndoRedoStacks(instrument);

            // The cast throws InvalidCastException unless the memento is this namespace's
            // IInstrumentMemento.
            return ((IInstrumentMemento)memento).HandleModeAdded(_modeToAdd, _sfpOnlyAttributesExchangeConfiguration);
        }

        private readonly string _modeToAdd;
        private readonly string _sfpOnlyAttributesExchangeConfiguration;
    }
}
