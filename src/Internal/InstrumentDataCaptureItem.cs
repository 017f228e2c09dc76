/*
 * Holds what is captured for one instrument: its configuration table, fixed at construction, the
 * capture item of its mode, and a visibility flag.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class InstrumentDataCaptureItem : IDataCaptureItem
    {
        public InstrumentDataCaptureItem(TabularDataItem instrumentConfiguration)
        {
            InstrumentConfiguration = instrumentConfiguration;
        }

        public TabularDataItem InstrumentConfiguration { get; private set; }

        public ModeDataCaptureItem ModeCaptureItem { get; set; }

        public bool IsVisible { get; set; }
    }
}
