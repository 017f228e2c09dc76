/*
 * Exposes two RelayCommand properties, one to add and one to remove, for binding from an array
 * configuration view.
 */
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using RF = NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IArrayConfigurationViewModel
    {
        NationalInstruments.RelayCommand AddCommand { get; }
        NationalInstruments.RelayCommand RemoveCommand { get; }
    }
}
