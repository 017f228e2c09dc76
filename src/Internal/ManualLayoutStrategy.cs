/*
 * Returns the given layout results unchanged and always reports that a relayout should occur.
 */
using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework.Document.Plugin;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ManualLayoutStrategy : ILayoutStrategy
    {
        public IResult[][] GetLayoutResults(IResult[][] existingLayoutResults)
        {
            return existingLayoutResults;
        }

        public bool ShouldRelayout { get; } = true;
    }
}
