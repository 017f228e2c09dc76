using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Modulation accuracy trace of analog waveforms against time or against an index such as the
    /// symbol or subcarrier. The units of the waveforms are kept with the results, and without
    /// given Y axis information the Y axis label follows them.
    /// </summary>
    internal sealed class ModAccTrace : BaseAnalogWaveformTrace, IModAccTrace
    {
        private const double DefaultYAxisMinimum = 0.0;
        private const double DefaultYAxisMaximum = 100.0;
        private readonly AxisType _xAxisType;
        private readonly PlotType _plotType;

        /// <summary>
        /// Use this overload when the data source is dynamic; the Y axis follows the units of the
        /// waveforms.
        /// </summary>
        public ModAccTrace(
            IRepeatedAttributesCollection modAccWaveformTraceRepeatedAttributesCollection,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string xAxisLabel,
            string label,
            string nameForConfigurationExchange,
            AxisType xAxisType,
            PlotType plotType)
            : this(modAccWaveformTraceRepeatedAttributesCollection, attributesDeterminingTraceAvailability, xAxisLabel, label, nameForConfigurationExchange, xAxisType, null, plotType)
        {
        }

        /// <summary>
        /// Use this overload when the data source is a single attribute; a null Y axis information
        /// makes the Y axis follow the units of the waveform.
        /// </summary>
        public ModAccTrace(
            IDriverAttribute waveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string xAxisLabel,
            string label,
            string nameForConfigurationExchange,
            AxisType xAxisType,
            IYAxisInformation yAxisInformation,
            PlotType plotType)
            : this(CreateDefaultTraceCollection(new List<IDriverAttribute> { waveformAttribute }), attributesDeterminingTraceAvailability, xAxisLabel, label, nameForConfigurationExchange, xAxisType, yAxisInformation, plotType)
        {
        }

        private ModAccTrace(
            IRepeatedAttributesCollection dataAttributesCollection,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string xAxisLabel,
            string label,
            string nameForConfigurationExchange,
            AxisType xAxisType,
            IYAxisInformation yAxisInformation,
            PlotType plotType)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  dataAttributesCollection,
                  CreateGraphConfiguration(xAxisType, yAxisInformation))
        {
            XAxisLabel = xAxisLabel;
            _xAxisType = xAxisType;
            _plotType = plotType;
            // Units start empty and are filled from the waveforms on each UpdateResults.
            UnitsAttribute = ResultOnlyAttributeFactory.CreateStringResultAttribute(string.Empty);
            YAxisInformation = yAxisInformation ?? AxisInformationFactory.CreateYAxisInformation(
                new DelegateBasedLabelStrategy(() => UnitsAttribute.CurrentValue),
                AxisType.Double,
                Units.Absolute,
                new UnitLabelBasedValuePresenterStrategy(() => UnitsAttribute.CurrentValue),
                DefaultYAxisMinimum,
                DefaultYAxisMaximum,
                true,
                true);
        }

        /// <summary>
        /// Gets the X axis label.
        /// </summary>
        public string XAxisLabel { get; }

        /// <summary>
        /// Gets the units of the fetched waveforms.
        /// </summary>
        public IStringAttribute UnitsAttribute { get; }

        /// <summary>
        /// Gets the Y axis label, value presenter and default range.
        /// </summary>
        public IYAxisInformation YAxisInformation { get; }

        /// <summary>
        /// Gets the waveforms of the entry the selected indices name.
        /// </summary>
        public AnalogWaveform<float>[] GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            return DataAttributesCollection.CollectAttributes(selectedIndexValues).SelectMany(CreateAnalogWaveforms).ToArray();
        }

        /// <summary>
        /// Gets the waveforms of the first entry.
        /// </summary>
        public AnalogWaveform<float>[] GetDefaultTraceData()
        {
            return DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().SelectMany(CreateAnalogWaveforms).ToArray();
        }

        /// <summary>
        /// Copies the units of the first waveform attribute after the base has fetched the data,
        /// so the units match the latest result.
        /// </summary>
        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            base.UpdateResults(driverOperations, collectionManager);
            var waveformAttribute = DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().OfType<FloatWaveformAttribute>().FirstOrDefault();
            if (waveformAttribute != null)
            {
                UnitsAttribute.CurrentValue = waveformAttribute.Units.FormattedUnits;
            }
        }

        /// <summary>
        /// Adds the units to the data attributes, so they travel with the waveforms.
        /// </summary>
        public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new List<IAttribute>(base.CollectSynchronizedAttributes()) { UnitsAttribute };
        }

        /// <summary>
        /// Resets the units first, so a cleared trace shows no units of earlier waveforms.
        /// </summary>
        public override void Clear()
        {
            UnitsAttribute.ResetValueToDefault();
            base.Clear();
        }

        /// <summary>
        /// Creates a view model whose X axis holds long indices or double times, as the X axis type
        /// says.
        /// </summary>
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            if (_xAxisType == AxisType.Integer)
            {
                return new ModAccTraceViewModel<long>(this, _xAxisType, Label, instrumentViewModel, YAxisInformation, _plotType);
            }

            return new ModAccTraceViewModel<double>(this, _xAxisType, Label, instrumentViewModel, YAxisInformation, _plotType);
        }

        /// <inheritdoc />
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            return CollectRepeatedTraceDataItem(CreateAnalogWaveforms, CreateAnalogWaveformDataItem, parent);
        }

        /// <summary>
        /// The Y range and units come from the Y axis information when given, otherwise 0 to 100
        /// with auto scale on; the X axis holds seconds or a long index.
        /// </summary>
        private static DefaultGraphConfiguration CreateGraphConfiguration(AxisType xAxisType, IYAxisInformation yAxisInformation)
        {
            IXAxisGraphConfiguration xAxisGraphConfiguration = xAxisType == AxisType.Integer
                ? new AnalogIntegerXAxisGraphConfiguration(Units.None)
                : new AnalogDoubleXAxisGraphConfiguration(Units.Seconds, 4);

            if (yAxisInformation == null)
            {
                return new DefaultGraphConfiguration(DefaultYAxisMinimum, DefaultYAxisMaximum, Units.Absolute, true, true, xAxisGraphConfiguration);
            }

            return new DefaultGraphConfiguration(
                yAxisInformation.DefaultMinimumValue,
                yAxisInformation.DefaultMaximumValue,
                yAxisInformation.Unit,
                yAxisInformation.IsAutoScaleSupported,
                yAxisInformation.DefaultAutoScaleValue,
                xAxisGraphConfiguration);
        }
    }
}
