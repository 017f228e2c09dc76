/*
 * Supplies a plot's label through one read-only string property.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IPlotLabelStrategy
    {
        string Label { get; }
    }
}
