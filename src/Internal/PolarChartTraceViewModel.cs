/*
 * Feeds the sample arrays of a polar chart trace's waveforms into the base trace view model. Both
 * UpdateData overloads reload everything from TraceData and ignore any selected indices;
 * CreateTraceView builds the bound view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PolarChartTraceViewModel : BaseTraceViewModel<ComplexSingle[], IPolarChartTrace, double>
    {
        private readonly IPolarChartTrace _polarChartTrace;

        public PolarChartTraceViewModel(IPolarChartTrace trace, string label, IInstrumentViewModel instrumentViewModel) : base(trace, label, instrumentViewModel)
        {
            _polarChartTrace = trace;

            // Loads data once at construction, so the view has samples before any update call
            // arrives.
            UpdateDataCore();
        }

        public override void UpdateData(IEnumerable<int> selectedIndices) => UpdateDataCore();

        public override void UpdateData() => UpdateDataCore();

        public override UserControl CreateTraceView() => new PolarChartTraceView(this);

        private void UpdateDataCore()
        {
            var waveforms = _polarChartTrace.TraceData;
            UpdateData(waveforms.Select(x=>x.Samples));

        }
    }
}
