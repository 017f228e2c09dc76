/*
 * Holds one flag, ExportOnlyVisibleResults, which the constructor sets to false and nothing in the
 * class changes.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class DataCaptureSelectionOptions
    {
        public DataCaptureSelectionOptions()
        {
            ExportOnlyVisibleResults = false;
        }

        public bool ExportOnlyVisibleResults { get; private set; }
    }
}
