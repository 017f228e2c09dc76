/*
 * Reports whether a relayout is needed and computes a new result grid from the existing one.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface ILayoutStrategy
    {
        bool ShouldRelayout { get; }

        IResult[][] GetLayoutResults(IResult[][] existingLayoutResults);
    }
}
