using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// EVM trace of point waveforms; the Y axis units are read from the fetched waveforms and the
    /// Y axis starts at a fixed minimum in dB.
    /// </summary>
    internal sealed class EVMPointWaveformsTrace : BaseTrace, IEVMPointWaveformsTrace, IPointWaveformArrayTrace
    {
        private const double YAxisMinimumInDb = -60.0;
        private const double DefaultYAxisMaximum = 0.0;
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// The trace is available whenever the point waveforms attribute is viewable.
        /// </summary>
        public EVMPointWaveformsTrace(
            IDriverAttribute pointWaveformsAttribute,
            string xAxisLabel,
            string label,
            string nameForConfigurationExchange)
            : base(
                  new List<IDriverAttribute>(),
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(new List<IDriverAttribute> { pointWaveformsAttribute }))
        {
            XAxisLabel = xAxisLabel;
            // Units start empty and are filled from the waveforms on each UpdateResults.
            YAxisUnitsAttribute = ResultOnlyAttributeFactory.CreateStringResultAttribute(string.Empty);
            XAxisInformation = AxisInformationFactory.CreateXAxisInformation(xAxisLabel, AxisType.Double, Units.None, AxisValueFormatterFactory.CreateSIValueFormatter());
            YAxisInformation = AxisInformationFactory.CreateYAxisInformation(
                new DelegateBasedLabelStrategy(() => YAxisUnitsAttribute.CurrentValue),
                AxisType.Double,
                Units.Absolute,
                new UnitLabelBasedValuePresenterStrategy(() => YAxisUnitsAttribute.CurrentValue),
                DefaultYAxisMinimumInDb,
                DefaultYAxisMaximum);
            _graphConfiguration = TraceUtility.CreatePointWaveformGraphConfiguration(XAxisInformation, YAxisInformation);
        }

        /// <summary>
        /// Gets the X axis label.
        /// </summary>
        public string XAxisLabel { get; }

        /// <summary>
        /// Gets the units of the fetched waveforms.
        /// </summary>
        public IStringAttribute YAxisUnitsAttribute { get; }

        /// <summary>
        /// Gets the default minimum of the Y axis in dB.
        /// </summary>
        public double DefaultYAxisMinimumInDb => YAxisMinimumInDb;

        /// <summary>
        /// Gets the X axis information.
        /// </summary>
        public IXAxisInformation XAxisInformation { get; }

        /// <summary>
        /// Gets the Y axis information, whose label follows the units of the waveforms.
        /// </summary>
        public IYAxisInformation YAxisInformation { get; }

        /// <inheritdoc />
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// The legend labels are read from the data attribute, one for each of its plots.
        /// </summary>
        public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceArrayAttributes(
            DataAttributesCollection.CollectAttributesForCurrentIndex(false),
            TraceUtility.CollectPointWaveformPlotLegendLabels);

        /// <summary>
        /// Gets the point waveforms that hold samples.
        /// </summary>
        public IEnumerable<PointWaveform> GetTraceData()
        {
            return DataAttributesCollection.CollectAttributesForCurrentIndex(false).SelectMany(TraceUtility.CreatePointWaveforms).ToList();
        }

        /// <summary>
        /// Gets the point waveforms whatever the selection, as the trace has no repetitions.
        /// </summary>
        public IEnumerable<PointWaveform> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            return GetTraceData();
        }

        /// <summary>
        /// Gets the point waveforms.
        /// </summary>
        public IEnumerable<PointWaveform> GetDefaultTraceData()
        {
            return GetTraceData();
        }

        /// <summary>
        /// Copies the units of the first waveform after the base has fetched the data.
        /// </summary>
        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            base.UpdateResults(driverOperations, collectionManager);
            var firstWaveform = GetTraceData().FirstOrDefault();
            if (firstWaveform?.YAxisUnits != null)
            {
                YAxisUnitsAttribute.CurrentValue = firstWaveform.YAxisUnits.UnitsLabel;
            }
        }

        /// <summary>
        /// Adds the units to the data attributes, so they travel with the waveforms.
        /// </summary>
        public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new List<IAttribute>(base.CollectSynchronizedAttributes()) { YAxisUnitsAttribute };
        }

        /// <summary>
        /// Resets the units first, so a cleared trace shows no units of earlier waveforms.
        /// </summary>
        public override void Clear()
        {
            YAxisUnitsAttribute.ResetValueToDefault();
            base.Clear();
        }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return TraceUtility.CreatePointWaveformArrayTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Exports the point waveforms with an X and a Y column for each waveform.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var pointWaveforms = GetTraceData().ToList();
            if (!pointWaveforms.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            return new PointsArrayDataItem(Label, pointWaveforms, parent).ToEnumerable();
        }
    }
}
