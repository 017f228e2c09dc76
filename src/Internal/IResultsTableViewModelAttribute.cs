/*
 * One results-table entry as a read-only name and value pair.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IResultsTableViewModelAttribute
    {
        string Name { get; }

        string Value { get; }
    }
}
