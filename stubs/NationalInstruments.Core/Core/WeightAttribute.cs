// Stand-in for the host's export weight: orders exports that serve the same contract.
using System;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Gives an exported class a weight the host orders exports by.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WeightAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute with <paramref name="weight"/>.
        /// </summary>
        public WeightAttribute(double weight)
        {
        }
    }
}
