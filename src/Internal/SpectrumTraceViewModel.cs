using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// View model for a spectrum trace: one line plot of the spectrum in the trace color, with
    /// the Y axis labeled in the trace's power units.
    /// </summary>
    internal sealed class SpectrumTraceViewModel : BaseSpectrumTraceViewModel, ISpectrumTraceViewModel
    {
        private string _powerUnits;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpectrumTraceViewModel" /> class.
        /// </summary>
        /// <param name="trace">The spectrum trace.</param>
        /// <param name="label">Trace label.</param>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        public SpectrumTraceViewModel(ISpectrumTrace trace, string label, IInstrumentViewModel instrumentViewModel)
            : base(trace, label, instrumentViewModel)
        {
            SpectrumTrace = trace;
            PlotViewModels = new NotifyingCollection<IPlotViewModel>
            {
                PlotFactory.CreateLinePlotViewModel(TraceColor, 0)
            };
            UpdateData();
        }

        /// <summary>
        /// Gets the power units of the spectrum; they also label the Y axis.
        /// </summary>
        public string PowerUnits
        {
            get => _powerUnits;
            private set
            {
                if (_powerUnits != value)
                {
                    _powerUnits = value;
                    YAxisLabel = value;
                    NotifyPropertyChanged(nameof(PowerUnits));
                }
            }
        }

        private ISpectrumTrace SpectrumTrace { get; }

        /// <summary>
        /// Shows the trace's spectrum; without one the graph keeps what it shows.
        /// </summary>
        public override void UpdateData()
        {
            var spectrum = SpectrumTrace.Spectrum;
            if (spectrum == null)
            {
                return;
            }

            PowerUnits = SpectrumTrace.PowerUnits;
            // The span is the bin count times the bin width, for example 1001 bins of 10 kHz give
            // 10.01 MHz.
            UpdateData(new[] { spectrum }, spectrum.SampleCount * spectrum.FrequencyIncrement);
            UpdateCursors();
        }
    }
}
