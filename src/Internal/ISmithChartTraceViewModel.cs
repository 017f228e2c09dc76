using NationalInstruments.InstrumentFramework.RFSigAn.CompositionalApi;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Controls.Plots;
using NationalInstruments.Core.Linq;
using NationalInstruments.Common.Diagnostics;
using NationalInstruments.Core;
using NationalInstruments.Controls.Graphs.Calibration;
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
