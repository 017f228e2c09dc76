/*
 * Extends an attribute with settable availability modifier flags and a read-only monitor-mode
 * availability flag.
 */
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IAttributeInternal : IAttribute
    {
        AvailabilityModifierFlags AvailabilityModifierFlag { set; get;}

        bool AvailableInMonitorMode { get; }
    }
}
