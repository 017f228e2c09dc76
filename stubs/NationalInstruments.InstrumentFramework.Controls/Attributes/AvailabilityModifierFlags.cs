// Stand-in for the host framework's availability modifiers of an attribute.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Reasons that can make an attribute unavailable.
    /// </summary>
    [Flags]
    public enum AvailabilityModifierFlags
    {
        /// <summary>No modifier.</summary>
        None = 0,

        /// <summary>The instrument is in monitor mode.</summary>
        MonitorMode = 1,

        /// <summary>The attribute is never available.</summary>
        UnavailableAlways = 2,
    }
}
