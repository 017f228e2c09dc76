// Stand-in for the host framework's access modifiers that can make an attribute read-only.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Reasons, added and removed at run time, that can make an attribute read-only.
    /// </summary>
    [Flags]
    public enum AttributeAccessModifier
    {
        /// <summary>No modifier.</summary>
        None = 0,

        /// <summary>Read-only.</summary>
        ReadOnly = 1,

        /// <summary>Inactive; read-only for the behaviors that say so.</summary>
        Inactive = 2,

        /// <summary>The access behavior applies (monitor mode); read-only for the behaviors that say so.</summary>
        Behavior = 4,

        /// <summary>Locked while acquiring.</summary>
        LockedDuringAcquisition = 8,
    }
}
