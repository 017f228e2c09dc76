using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Used to obtain information about the X-axis.
    /// </summary>
    public interface IXAxisInformation : IAxisInformation
    {
        /// <summary>
        /// This is used for converting the range values to string representations.
        /// </summary>
        ValueFormatter ValueFormatter { get; }
    }
}
