// Stand-in for the host framework's undo/redo service.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Undo and redo of instrument edits.
    /// </summary>
    public static class UndoRedo
    {
        /// <summary>
        /// Drops the undo and redo history of the instrument; this stand-in records no history, so there is nothing to drop.
        /// </summary>
        public static void ClearUndoRedoStacks(IInstrument instrument)
        {
        }
    }
}
