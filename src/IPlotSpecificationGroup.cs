/*
 * A repeated attribute group that also exposes its plot specifications read-only.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IPlotSpecificationGroup : IRepeatedAttributeGroup
    {
        IReadOnlyCollection<IPlotSpecification> PlotSpecifications { get; }
    }
}
