/*
 * A spectrum trace exposing an array of float spectra rather than a single one.
 */
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IIMTrace : IBaseSpectrumTrace
    {
        Spectrum<float>[] Spectrums { get; }
    }
}
