/*
 * Graph configuration adding an auto-scale switch and a Y-axis maximum attribute.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IAnalogGraphConfiguration : IGraphConfiguration
    {
        IBooleanAttribute AutoScaleAttribute { get; }
        IDoubleAttribute YAxisMaximumAttribute { get; }
    }
}
