using System;
using NationalInstruments.InstrumentFramework.Plugins;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents an object which coerces a value to specific criteria.
    /// </summary>
    /// <typeparam name="TValueType"> Type of value on which Coerce on operates.</typeparam>
    public interface ICoercionStrategy<TValueType>
    {
        /// <summary>
        /// Coerces the given value for minimum and/or maximum.
        /// </summary>
        /// <param name="value">Array of value to coerce.</param>
        /// <param name="minimum">Minimum value for coercion.</param>
        /// <param name="maximum">Maximum value for coercion.</param>
        void Coerce(TValueType[] value, TValueType minimum, TValueType maximum);
    }
}
