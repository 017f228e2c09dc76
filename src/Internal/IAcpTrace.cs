/*
 * A spectrum trace exposing one float spectrum, an array of absolute power spectra, and the power
 * units as text.
 */
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IAcpTrace : IBaseSpectrumTrace
    {
        Spectrum<float> Spectrum { get; }
        Spectrum<float>[] AbsolutePower { get; }

        string PowerUnits { get; }
    }
}
