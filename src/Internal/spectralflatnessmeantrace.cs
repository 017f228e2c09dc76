/*
 * Shows the spectral flatness mean as analog waveforms taken from a single waveform-array
 * attribute. Its graph configuration spans 0 to 100 with percent units on the Y axis and an
 * integer X axis without units. Legend labels come from the attribute's own labels. Export drops
 * waveforms that have no samples and produces no item when none remain.
 */
using System.Collections.Generic;
using System.Linq;

using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
  {
  /// <inheritdoc />
  internal sealed class SpectralFlatnessMeanTrace : BaseAnalogWaveformTrace, ISpectralFlatnessMeanTrace
    {
    public SpectralFlatnessMeanTrace(
      IDriverAttribute waveformAttribute,
      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
      string label,
      string nameForConfigurationExchange)
      : base(attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), 
                                      -1, label, nameForConfigurationExchange,
                                      new[]{waveformAttribute}, 
                                      new DefaultGraphConfiguration(0, 100, Units.Percent, true, true, new AnalogIntegerXAxisGraphConfiguration(Units.None)))
      {
      }

    /// <summary>
    /// Position 0 of the current index's attributes is the only waveform-array attribute.
    /// </summary>
    public AnalogWaveform<float>[] AnalogWaveforms => ((WaveformArrayAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex().ElementAt(0)).CurrentValue;

    /// <summary>
    /// Each attribute is read as a FloatWaveformArrayAttribute, and its own label list supplies the
    /// legend text.
    /// </summary>
    public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceArrayAttributes(DataAttributesCollection.CollectAttributesForCurrentIndex(), attribute => ((FloatWaveformArrayAttribute)attribute).PlotLegendLabels);
    
    public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
      {
      var traceAttributes = DataAttributesCollection.CollectAttributesForCurrentIndex();
      // With no attributes for the current index there is nothing to export.
      if (!traceAttributes.Any())
        {
        return Enumerable.Empty<IDataItem>();
        }

      // Remove empty waveform to avoid log file export adding additional columns
      var waveforms = new List<AnalogWaveform<float>>();
      foreach (var driverAttribute in traceAttributes)
        {
        foreach (var waveform in ((FloatWaveformArrayAttribute)driverAttribute).CurrentValue)
          {
          // For example waveforms with 10, 0 and 10 samples export as two waveforms.
          if (waveform.SampleCount > 0)
            {
            waveforms.Add(waveform);
            }
          }
        }

      // When every waveform is empty, no data item is returned instead of an item holding an empty
      // list.
      if (!waveforms.Any())
        {
        return Enumerable.Empty<IDataItem>();
        }
    
      // All remaining waveforms go into one data item under this trace's label.
      return new AnalogWaveformDataItem<float>(Label, waveforms, parent).ToEnumerable();
      }

    public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
      {
      return new SpectralFlatnessMeanTraceViewModel(this, Label, instrumentViewModel);
      }
    }
  }
