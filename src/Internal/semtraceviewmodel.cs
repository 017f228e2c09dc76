/*
 * Draws an SEM spectrum with its masks as line plots: one main plot in the trace color and two
 * secondary plots in palette colors. The constructor stores the trace, creates the plots, sets the
 * legend and loads the data, in that order. UpdateData reads the spectra and units from the trace
 * and updates the Y axis label when the units change. It then passes two or three spectra with
 * their frequency span to the base class and refreshes the cursors.
 */
using System.Collections.Generic;
using System.Linq;

using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
  {
  internal sealed class SemTraceViewModel : BaseSpectrumTraceViewModel, ISemTraceViewModel
    {
    private string _powerUnits;

    public string PowerUnits
      {
      get
        {
        return _powerUnits;
        }
      private set
        {
        // The Y axis label is only rewritten when the units text differs from the stored one.
        if (_powerUnits != value)
          {
          _powerUnits = value;
          YAxisLabel = PowerUnits;
          }
        }
      }

    private ISemTrace SemTrace { get; set; }

    /// <summary>
    /// NumberOfSecondaryPlots equals 2 and serves as the count of mask plots.
    /// </summary>
    private enum SemTraceSecondaryPlots
      {
      AbsoluteMask = 0,
      RelativeMask,
      NumberOfSecondaryPlots
      }

    public SemTraceViewModel(ISemTrace trace, string label, IInstrumentViewModel instrumentViewModel)
      : base(trace, label, instrumentViewModel)
      {
      // Must be set before the legend and data steps, which both read from it.
      SemTrace = trace;

      CreatePlotViewModels();
      UpdatePlotLegend(SemTrace.PlotLegendLabels, PlotViewModels);
      UpdateData();
      }

    public override System.Windows.Controls.UserControl CreateTraceView()
      {
      return new SpectrumTraceView(this);
      }

    public override void UpdateData()
      {
      // Without an SEM spectrum nothing is updated, including units and cursors.
      if (SemTrace.SemSpectrum == null)
        {
        return;
        }

      // Frequency span is sample count times spacing; for example 1001 samples at 10 kHz give
      // 10.01 MHz.
      var traceDeltaX = SemTrace.SemSpectrum.SampleCount * SemTrace.SemSpectrum.FrequencyIncrement;
      PowerUnits = SemTrace.PowerUnits;

        // List order spectrum, absolute mask, relative mask matches the order of the plot view
        // models.
        List<Spectrum<float>> semSpectrumList = new List<Spectrum<float>>
                                                    {
                                                    SemTrace.SemSpectrum, SemTrace.AbsoluteMaskSpectrum
                                                    };

      // Two spectra are passed when the trace has no relative mask, three when it has one.
      if (SemTrace.RelativeMaskSpectrum != null)
        {
        semSpectrumList.Add(SemTrace.RelativeMaskSpectrum);
        }

      UpdateData(semSpectrumList.ToArray(), traceDeltaX);
      UpdateCursors();
      }

      protected override void UpdatePlotLegend(IEnumerable<string> plotLegendLabels, IEnumerable<IPlotViewModel> plotViewModels)
      {
      // The first label and the first plot are dropped together, so the remaining labels pair with
      // the secondary plots in order.
      base.UpdatePlotLegend(plotLegendLabels.Skip(1),plotViewModels.Skip(1));
      }

    private void CreatePlotViewModels()
      {
      const int numberOfSecondaryTraces = (int)(SemTraceSecondaryPlots.NumberOfSecondaryPlots);
      var plotViewModels = new NotifyingCollection<IPlotViewModel>();
      // The main plot gets the trace color and the value 2, while the secondary plots below get 0
      // and 1.
      plotViewModels.Add(PlotFactory.CreateLinePlotViewModel(TraceColor, numberOfSecondaryTraces));

      // One palette brush is fetched for each secondary plot.
      var brushes = PlotColorSelector.GetListOfPlotSolidColorBrushes(numberOfSecondaryTraces).ToList();
      for (var i = 0; i < numberOfSecondaryTraces; i++)
        {
        plotViewModels.Add(PlotFactory.CreateLinePlotViewModel(brushes[i], i));
        }

      PlotViewModels = plotViewModels;
      }
    }
  }
