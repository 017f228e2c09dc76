// Stand-in for the host framework's current access of an attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// The access an attribute reports; Write, WriteRead and ReadWrite all name the writable state.
    /// </summary>
    public enum AttributeAccess
    {
        /// <summary>Can be read only.</summary>
        ReadOnly = 0,

        /// <summary>Can be read and written.</summary>
        ReadWrite = 1,

        /// <summary>Can be written.</summary>
        Write = ReadWrite,

        /// <summary>Can be written and read.</summary>
        WriteRead = ReadWrite,
    }
}
