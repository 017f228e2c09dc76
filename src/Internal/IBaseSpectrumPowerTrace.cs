/*
 * A spectrum trace that also reports a reference level as a double; no units are given here.
 */
using NationalInstruments.InstrumentFramework.RF;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IBaseSpectrumPowerTrace : IBaseSpectrumTrace
    {
        /// <summary>
        /// Gets the reference level.
        /// </summary>
        double ReferenceLevel { get; }
    }
}
