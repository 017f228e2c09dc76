/*
 * Provides a spectral emission mask trace holding the SEM spectrum, an absolute mask and, with the
 * longer constructor, a relative mask, read by position for the current index. Power units are
 * held in a result-only string attribute. With a power units driver attribute, UpdateResults
 * queries it before the base update and, when its text changes, stores it and pushes it into the
 * power graph configuration. Without one, the units are fixed to the dBm label. The units
 * attribute is synchronized ahead of the base attributes and reset to its default by Clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
  {
  internal sealed class SemTrace : BaseSpectrumPowerTrace, ISemTrace
    {
    /// <summary>
    /// Fixed units text used by the constructor that has no power units attribute.
    /// </summary>
    private static readonly string _powerUnitsDbmLabel = InstrumentFramework.Resources.Strings.DbmLabel;
    /// <summary>
    /// Null when the two-attribute constructor is used, which makes UpdateResults skip the units
    /// query.
    /// </summary>
    private readonly IDriverAttribute _powerUnitsAttribute;
    /// <summary>
    /// In the three-attribute constructor this starts empty, so the first UpdateResults whose
    /// queried units text is not empty records it and updates the graph.
    /// </summary>
    private readonly IStringAttribute _powerUnitsResultAttribute;

    /// <summary>
    /// Attributes are listed spectrum, absolute mask, relative mask; the properties below read them
    /// at positions 0, 1 and 2.
    /// </summary>
    public SemTrace(
      IDriverAttribute semSpectrumAttribute,
      IDriverAttribute absoluteMaskSpectrumAttribute,
      IDriverAttribute relativeMaskSpectrumAttribute,
      IDriverAttribute centerFrequencyAttribute,
      IDriverAttribute referenceLevelAttribute,
      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
      IDriverAttribute powerUnitsAttribute,
      bool supportsMarker,
      IMarkerCollection markerCollection,
      long associatedMarkerTrace,
      string label,
      string nameForConfigurationExchange)
      : base(centerFrequencyAttribute, referenceLevelAttribute, attributesDeterminingTraceAvailability, supportsMarker, markerCollection, associatedMarkerTrace, label, nameForConfigurationExchange, new List<IDriverAttribute> { semSpectrumAttribute, absoluteMaskSpectrumAttribute, relativeMaskSpectrumAttribute })
      {
      _powerUnitsAttribute = powerUnitsAttribute;
      _powerUnitsResultAttribute = ResultOnlyAttributeFactory.CreateStringResultAttribute(string.Empty);
      }

    /// <summary>
    /// No relative mask and no units attribute, so RelativeMaskSpectrum yields null and PowerUnits
    /// stays at the dBm label.
    /// </summary>
    public SemTrace(
      IDriverAttribute semSpectrumAttribute,
      IDriverAttribute absoluteMaskSpectrumAttribute,
      IDriverAttribute centerFrequencyAttribute,
      IDriverAttribute referenceLevelAttribute,
      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
      bool supportsMarker,
      IMarkerCollection markerCollection,
      long associatedMarkerTrace,
      string label,
      string nameForConfigurationExchange)
      : base(centerFrequencyAttribute, referenceLevelAttribute, attributesDeterminingTraceAvailability, supportsMarker, markerCollection, associatedMarkerTrace, label, nameForConfigurationExchange, new List<IDriverAttribute> { semSpectrumAttribute, absoluteMaskSpectrumAttribute })
      {
      _powerUnitsAttribute = null;
      _powerUnitsResultAttribute = ResultOnlyAttributeFactory.CreateStringResultAttribute(_powerUnitsDbmLabel);
      }

    /// <summary>
    /// Position 0 of the current index's attributes is the SEM spectrum.
    /// </summary>
    public Spectrum<float> SemSpectrum => ((SpectrumAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex().ElementAt(0)).CurrentValue;

    /// <summary>
    /// Position 1 is the absolute mask in both constructors.
    /// </summary>
    public Spectrum<float> AbsoluteMaskSpectrum => ((SpectrumAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex().ElementAt(1)).CurrentValue;

    public Spectrum<float> RelativeMaskSpectrum
      {
      get
        {
        var driverAttributes = DataAttributesCollection.CollectAttributesForCurrentIndex();
        // Fewer than three attributes means the trace was built without a relative mask, and null
        // is returned rather than reading past the end.
        return driverAttributes.Count() < 3 ? null : ((SpectrumAttribute<float>)driverAttributes.ElementAt(2)).CurrentValue;
        }
      }

    public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceAttributes(DataAttributesCollection.CollectAttributesForCurrentIndex());

    public string PowerUnits => _powerUnitsResultAttribute.CurrentValue;

    //-------------------------------------------------------------------------
    public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
      {
      //SEM Trace can have or not have power units coupled to the Y Axis so it
      //needs to make the correct check for not changed.
      if (_powerUnitsAttribute != null)
        {
        _powerUnitsAttribute.Query(driverOperations, null);

        // The text of the enum value is compared with the stored text, so the graph is only
        // touched when the units actually change.
        if (_powerUnitsResultAttribute.CurrentValue != ((EnumAttribute<long>)_powerUnitsAttribute).CurrentValueAsString)
          {
          // The graph configuration is cast to IPowerGraphConfiguration, so this path needs a
          // power-capable graph configuration.
          _powerUnitsResultAttribute.CurrentValue = ((EnumAttribute<long>)_powerUnitsAttribute).CurrentValueAsString;
          ((IPowerGraphConfiguration)GraphConfiguration).UpdatePowerUnits(_powerUnitsResultAttribute.CurrentValue);
          }
        }
      // Units are refreshed before the base results update.
      base.UpdateResults(driverOperations, collectionManager);
      }

    //-------------------------------------------------------------------------
    /// <inheritdoc />
    public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
      {
      // The view model gets the fixed label "SEM Trace" rather than this trace's Label.
      return new SemTraceViewModel(this, "SEM Trace", instrumentViewModel);
      }

    //-------------------------------------------------------------------------
    /// <inheritdoc />
    public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
      {
      // Requests positions 0, 1 and 2, that is spectrum, absolute mask and relative mask, under
      // the SEM title.
      return CreateSpectrumArrayWaveformDataItem(Enumerable.Range(0, 3), parent, Strings.SEM);
      }

    //-------------------------------------------------------------------------
    /// <inheritdoc />
    public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
      {
      // The units attribute comes first, followed by everything the base class synchronizes.
      var synchronizedDriverAttributes = new List<IAttribute> { _powerUnitsResultAttribute };
      synchronizedDriverAttributes.AddRange(base.CollectSynchronizedAttributes());

      return synchronizedDriverAttributes;
      }

    //-------------------------------------------------------------------------
    /// <inheritdoc />
    public override void Clear()
      {
      //SEM power Unit is Coupled to graph configuration. It needs to be intentionally reset to the default.
      _powerUnitsResultAttribute.ResetValueToDefault();
      base.Clear();
      }
    }
  }
