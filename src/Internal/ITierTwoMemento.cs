/*
 * Exposes read-only stored state; because the type parameter is covariant, a memento of a derived
 * state type can be used as one of its base type.
 */
using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework.Plugins;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface ITierTwoMemento<out TStoredType> where TStoredType : class
    {
        TStoredType State { get; }
    }
}
