/*
 * An attribute source that holds no attributes and no state, so Clone returns a new empty instance
 * and both lookups return empty sequences.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    public class DummyAttributeSource : IAttributeSource
    {
        public IAttributeSource Clone()
        {
            return new DummyAttributeSource();
        }

        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return Enumerable.Empty<IAttribute>();
        }

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            return Enumerable.Empty<IAttribute>();
        }
    }
}
