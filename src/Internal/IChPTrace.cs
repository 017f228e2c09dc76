/*
 * A spectrum trace exposing a single float spectrum, unlike the array-valued variants.
 */
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IChPTrace : IBaseSpectrumTrace
    {
        Spectrum<float> Spectrum { get; }
    }
}
