
/*
 * Collects trace data into a capture item placed under the given parent data item.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface ITraceDataCapture
    {
        TraceDataCaptureItem CollectDataItems(IDataItem parent);
    }
}
