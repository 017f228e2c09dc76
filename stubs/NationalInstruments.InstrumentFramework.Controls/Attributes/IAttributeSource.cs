// Stand-in for the host framework's interface of objects that own attributes kept in step with the hardware.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Owns attributes that the instrument keeps in step between its model and the hardware.
    /// </summary>
    public interface IAttributeSource
    {
        /// <summary>
        /// Returns the attributes kept in step.
        /// </summary>
        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        /// <summary>
        /// Returns the attributes whose changes change the layout.
        /// </summary>
        IEnumerable<IAttribute> GetAttributesCausingLayoutChange();
    }
}
