/*
 * Shows a Smith chart trace by passing the sample arrays of the trace's current waveforms to the
 * base view model. Data is loaded at construction and again on every update. Both UpdateData
 * overloads take the same path and ignore any selected indices. The display mode is read straight
 * from the trace.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
  {
  internal sealed class SmithChartTraceViewModel : BaseTraceViewModel<ComplexSingle[], ISmithChartTrace, double>, ISmithChartTraceViewModel
    {
    private readonly ISmithChartTrace _smithChartTrace;

    public SmithChartTraceViewModel(ISmithChartTrace trace, string label, IInstrumentViewModel instrumentViewModel)
      : base(trace, label, instrumentViewModel)
      {
      _smithChartTrace = trace;
      // Loads data right away so the view starts with the trace's current waveforms.
      UpdateDataCore();
      }

    public SmithDisplayModes DisplayMode => _smithChartTrace.DisplayMode;

    //-------------------------------------------------------------------------
    /// <inheritdoc />
    public override void UpdateData()
      {
      UpdateDataCore();
      }

    //-------------------------------------------------------------------------
    /// <inheritdoc />
    public override void UpdateData(IEnumerable<int> selectedIndices)
      {
      // Selected indices are not used; all of the trace's current waveforms are shown.
      UpdateDataCore();
      }

    //-------------------------------------------------------------------------
    /// <inheritdoc />
    public override UserControl CreateTraceView()
      {
      return new SmithChartTraceView(this);
      }

    //-------------------------------------------------------------------------
    private void UpdateDataCore()
      {
      if (_smithChartTrace.TraceData == null)
        {
        return;
        }

      // Only the sample arrays are passed on, without waveform names.
      UpdateData(_smithChartTrace.TraceData.Select(x => x.Samples));
      }
    }
  }
