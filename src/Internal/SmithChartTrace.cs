/*
 * Supplies complex Smith chart data to a view model and packages it for data export. The data is
 * the first waveform of each visible complex-array plot attribute whose current value is not
 * empty. For export in admittance mode, each impedance sample is replaced by its reciprocal and
 * the axes are labelled G and jB in siemens. In the other mode the samples are kept and labelled R
 * and jX in ohms. Every exported item also carries the frequency list attribute.
 */
using System.Collections.Generic;
using System.Linq;

using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
  {
  internal sealed class SmithChartTrace : BaseTrace, ISmithChartTrace
    {
    /// <summary>
    /// Name given to every waveform produced by the admittance conversion, so converted waveforms
    /// lose their original names.
    /// </summary>
    private const string AdmittanceDataName = "AdmittanceData";

    /// <summary>
    /// Used only when building export data items, where it is handed to each item alongside the
    /// waveforms.
    /// </summary>
    private readonly IDriverAttribute _frequencyListAttribute;
    
    public SmithChartTrace(
      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
      string label,
      string nameForConfigurationExchange,
      IDriverAttribute frequencyListAttribute,
      SmithDisplayModes displayMode,
      IPlotManager plotManager)
      : base(attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), -1, label, nameForConfigurationExchange, plotManager)
      {
      _frequencyListAttribute = frequencyListAttribute;
      // The display mode is fixed for the lifetime of the trace and decides both the sample
      // conversion and the axis labels used on export.
      DisplayMode = displayMode;
      }

    public override IGraphConfiguration GraphConfiguration
      {
      get
        {
        // This trace provides no graph configuration, so callers get null here.
        return null;
        }
      }

    public SmithDisplayModes DisplayMode { get; }

    public IEnumerable<GenericWaveform<ComplexSingle>> TraceData
      {
      get
        {
        // Re-evaluated on every read from current attribute values; for example three visible
        // complex attributes, one with an empty value, yield two waveforms, each the first element
        // of its attribute's value.
        return VisiblePlotDataAttributes.OfType<ComplexSingleEnumerableArrayAttribute>().Where(attribute => attribute.CurrentValue.Any()).Select(attribute => attribute.CurrentValue.First());
        }
      }

    //-------------------------------------------------------------------------
    /// <inheritdoc />
    public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
      {
      return new SmithChartTraceViewModel(this, Label, instrumentViewModel);
      }

    //-------------------------------------------------------------------------
    /// <inheritdoc />
    public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
      {
      // CreateComplexSingleDataItem is the factory given to the base helper, with TraceUtility
      // building the complex waveforms it receives.
      return CollectRepeatedTraceDataItem(TraceUtility.CreateComplexSingleArrayWaveforms, CreateComplexSingleDataItem, parent);
      }

    //-------------------------------------------------------------------------
    private ComplexSingleArrayWithFrequencyListDataItem CreateComplexSingleDataItem(IEnumerable<GenericWaveform<ComplexSingle>> waveforms, IDataItem parent)
      {
      // A separate list lets entries be replaced by position while the incoming sequence is
      // walked; index keeps the two in step.
      var waveformList = waveforms.ToList();
      var index = 0;

      if (DisplayMode == SmithDisplayModes.Admittance)
        {
        foreach (var waveform in waveforms)
          {
          // Each converted waveform takes the slot of the waveform it came from, so order is kept.
          waveformList[index++] = GetAdmittanceWaveform(waveform.Samples);
          }

        // G and jB are conductance and susceptance, the real and imaginary parts of admittance.
        return new ComplexSingleArrayWithFrequencyListDataItem(Label, waveformList, parent, _frequencyListAttribute, $"G ({InstrumentFramework.Resources.Strings.SiemensLabel})", $"jB ({InstrumentFramework.Resources.Strings.SiemensLabel})");
        }

      // Impedance mode exports the samples unchanged as resistance and reactance.
      return new ComplexSingleArrayWithFrequencyListDataItem(Label, waveformList, parent, _frequencyListAttribute, $"R ({InstrumentFramework.Resources.Strings.OhmsFull})", $"jX ({InstrumentFramework.Resources.Strings.OhmsFull})");
      }

    //-------------------------------------------------------------------------
    // Makes a clone of the input array and converts it to admittance
    // Formula:  Admittance = (1 + 0j) / Impedance
    //-------------------------------------------------------------------------
    private static GenericWaveform<ComplexSingle> GetAdmittanceWaveform(ComplexSingle[] impedanceDataArray)
      {
      // A fresh array leaves the caller's samples untouched; for example Z = 3 + 4j gives Y = (3 −
      // 4j) / 25 = 0.12 − 0.16j, and Z = 50 gives 0.02.
      var admittanceArray = new ComplexSingle[impedanceDataArray.Length];
      var loopCounter = 0;
      var dividend = new ComplexSingle(1.0f, 0.0f);

      foreach (var impedance in impedanceDataArray)
        {
        var admittance = dividend / impedance;
        admittanceArray[loopCounter++] = admittance;
        }

      return new GenericWaveform<ComplexSingle>(AdmittanceDataName, admittanceArray);
      }
    }
  }
