// Stand-in for the host framework's access behavior of an attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Says in which states an attribute can be written.
    /// </summary>
    public enum AttributeAccessBehavior
    {
        /// <summary>Can always be written.</summary>
        AlwaysReadWrite,

        /// <summary>Can never be written.</summary>
        AlwaysReadOnly,

        /// <summary>Read-only while its behavior modifier (monitor mode) is set.</summary>
        MonitorModeReadOnly,

        /// <summary>Read-only while it is inactive.</summary>
        InactiveInControllerModeReadOnly,

        /// <summary>Read-only in monitor mode and while it is inactive.</summary>
        MonitorModeOrInactiveInControllerModeReadOnly,
    }
}
