/*
 * Provides a spectral flatness spectrum trace whose data attributes come either from a ready
 * repeated-attribute collection or from three separate attributes. The three attributes are the
 * measured spectrum, the upper mask and the lower mask, in that order. Current values are read as
 * float spectra, either for chosen repeat indices or for the default leaf attributes. The results
 * feed the view model, plot legend and export. Both constructors finish with Initialize after the
 * base constructor has taken the attributes.
 */
using System.Collections.Generic;
using System.Linq;

using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
  {
  /// <inheritdoc />
  internal sealed class SpectralFlatnessTrace : BaseSpectrumTrace, ISpectralFlatnessTrace
    {
    /// <summary>
    /// Takes an already built repeated collection, so the per-index structure is decided by the
    /// caller.
    /// </summary>
    public SpectralFlatnessTrace(
      IRepeatedAttributesCollection spectralFlatnessTraceRepeatedAttributesCollection,
      IDriverAttribute centerFrequencyAttribute,
      IDriverAttribute referenceLevelAttribute,
      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
      string label,
      string nameForConfigurationExchange)
      : base(centerFrequencyAttribute, attributesDeterminingTraceAvailability, false,
       new DefaultMarkerCollection(), -1, label, nameForConfigurationExchange,
        spectralFlatnessTraceRepeatedAttributesCollection)
      {
      Initialize();
      }

    /// <summary>
    /// Builds a flat three-attribute collection through CreateDataAttributes instead of taking a
    /// repeated collection.
    /// </summary>
    public SpectralFlatnessTrace(
      IDriverAttribute spectrumAttribute,
      IDriverAttribute upperMaskSpectrumAttribute,
      IDriverAttribute lowerMaskSpectrumAttribute,
      IDriverAttribute centerFrequencyAttribute,
      IDriverAttribute referenceLevelAttribute,
      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
      string label,
      string nameForConfigurationExchange)
      : base(centerFrequencyAttribute, attributesDeterminingTraceAvailability, false,
       new DefaultMarkerCollection(), -1, label, nameForConfigurationExchange,
        CreateDataAttributes(spectrumAttribute, upperMaskSpectrumAttribute, lowerMaskSpectrumAttribute))
      {
      Initialize();
      }

    /// <summary>
    /// The frequency axis defaults to absolute frequency rather than an offset from the center
    /// frequency.
    /// </summary>
    public override FrequencyAxisTypeEnum DefaultFrequencyAxisType => FrequencyAxisTypeEnum.Absolute;

    /// <summary>
    /// Legend labels come from the same first-or-default leaf attributes that GetDefaultTraceData
    /// reads, so labels and default data line up.
    /// </summary>
    public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceAttributes(DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes());

    /// <inheritdoc />
    public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
      {
      return new SpectralFlatnessTraceViewModel(this, Label, instrumentViewModel);
      }

    public Spectrum<float>[] GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
      {
      // Every collected attribute is read as a FloatSpectrumAttribute, and its current spectrum is
      // returned in the order the collection yields the selected indices.
      var spectrum = DataAttributesCollection.CollectAttributes(selectedIndexValues).Select(attribute => (attribute as FloatSpectrumAttribute).CurrentValue);

      if (spectrum != null)
        {
        return spectrum.ToArray();
        }

      return new Spectrum<float>[0];
      }

    /// <inheritdoc/>
    public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
      {
      // Export uses the shared spectrum waveform and data item builders, once per repeated entry.
      return CollectRepeatedTraceDataItem(CreateSpectrumWaveforms, CreateSpectrumDataItem, parent);
      }

    public Spectrum<float>[] GetDefaultTraceData()
      {
      // Same read as GetTraceDataForSelectedIndices, but over the first-or-default leaf attributes
      // instead of chosen indices.
      var spectrum = DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().Select(attribute => (attribute as FloatSpectrumAttribute).CurrentValue);

      if (spectrum != null)
        {
        return spectrum.ToArray();
        }

      return new Spectrum<float>[0];
      }

    // Predefined spectrum mask or limit attributes.
    private static IEnumerable<IDriverAttribute> CreateDataAttributes(IDriverAttribute spectrumArrayAttribute, IDriverAttribute upperMaskSpectrumArrayAttribute,
                                                             IDriverAttribute lowerMaskSpectrumArrayAttribute)
      {
      // The order spectrum, upper mask, lower mask sets each attribute's position in the data
      // collection.
      return new List<IDriverAttribute> { spectrumArrayAttribute, upperMaskSpectrumArrayAttribute, lowerMaskSpectrumArrayAttribute };
      }
    }
  }
