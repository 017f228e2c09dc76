// Stand-in for the host's marker of a field that equivalence tests of two objects skip.
using System;

namespace NationalInstruments.DataSocketsSupport
{
    /// <summary>
    /// Marks a field that is left out when two objects are compared for equivalence.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class IgnoreEquivalenceTestAttribute : Attribute
    {
    }
}
