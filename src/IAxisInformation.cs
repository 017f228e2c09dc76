using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Indicates the properties associated with an axis of a sweep.
    /// </summary>
    public interface IAxisInformation
    {
        /// <summary>
        /// The label of the axis.
        /// </summary>
        string Label { get; }
        /// <summary>
        /// The type of the axis.
        /// </summary>
        AxisType Type { get; }
        /// <summary>
        /// The units of the axis.
        /// </summary>
        Units Unit { get; }
    }
}
