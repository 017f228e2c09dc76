// Stand-in for the host framework's memento helpers.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Helpers that keep mementos in step.
    /// </summary>
    public static class InstrumentMementoUtility
    {
        /// <summary>
        /// Copies each source attribute into the target attribute at the same position.
        /// </summary>
        public static void SynchronizeAttributes(IEnumerable<IAttribute> sourceAttributes, IEnumerable<IAttribute> targetAttributes)
        {
            foreach (var (source, target) in sourceAttributes.Zip(targetAttributes))
            {
                target.DeepCopy(source);
            }
        }
    }
}
