// Stand-in for the host framework's untyped access to an attribute's value, used to save and load configurations.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Reads and writes an attribute's value without knowing its type.
    /// </summary>
    internal interface IBoxedValueAttribute
    {
        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        Type BoxedValueType { get; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        object BoxedValue { get; set; }
    }
}
