using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents (but does not restrict usage as) Attribute ValueType ComplexSingle[][].
    /// </summary>
    public interface IComplexSingleEnumerableArrayAttribute : IAttribute
    {
        /// <summary>
        /// Update data with a new value.
        /// </summary>
        /// <param name="newValue">New value for data.</param>
        void UpdateData(IEnumerable<GenericWaveform<ComplexSingle>> newValue);
    }
}
