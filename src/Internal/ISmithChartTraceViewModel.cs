using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.Core;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Smith chart trace view model that exposes the plot display mode.
    /// </summary>
    internal interface ISmithChartTraceViewModel : ITraceViewModel, IFinalizeViewModelObserver, IInstrumentAttributeObserver
    {
        /// <summary>
        /// Gets the plot display mode for the smith chart trace
        /// </summary>
        public SmithDisplayModes DisplayMode { get;  }
    }
}
