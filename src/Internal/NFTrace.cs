using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using AxisStrings = NationalInstruments.InstrumentFramework.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Noise figure trace: the values of the Y axis attribute drawn against the frequencies of the
    /// frequency list attribute, both read as arrays of doubles.
    /// </summary>
    internal sealed class NFTrace : BaseTrace, INFTrace, IPointWaveformArrayTrace
    {
        private const double DefaultYAxisMinimum = 0.0;
        private const double DefaultYAxisMaximum = 30.0;
        private readonly IDriverAttribute _frequencyListAttribute;
        private readonly IDriverAttribute _yAxisAttribute;
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// Only the Y axis attribute is a data attribute; the frequency list is read with it.
        /// </summary>
        public NFTrace(
            IDriverAttribute frequencyListAttribute,
            IDriverAttribute yAxisAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(new List<IDriverAttribute> { yAxisAttribute }))
        {
            _frequencyListAttribute = frequencyListAttribute;
            _yAxisAttribute = yAxisAttribute;
            XAxisInformation = AxisInformationFactory.CreateXAxisInformation(AxisStrings.Hz, AxisType.Double, Units.Hertz, AxisValueFormatterFactory.CreateSIValueFormatter());
            YAxisInformation = AxisInformationFactory.CreateYAxisInformation(AxisStrings.Db, AxisType.Double, Units.dB, AxisValueFormatterFactory.CreateDbUnitsValuePresenter(), DefaultYAxisMinimum, DefaultYAxisMaximum, true, true);
            _graphConfiguration = TraceUtility.CreatePointWaveformGraphConfiguration(XAxisInformation, YAxisInformation);
        }

        /// <summary>
        /// Gets the frequency axis information.
        /// </summary>
        public IXAxisInformation XAxisInformation { get; }

        /// <summary>
        /// Gets the noise figure axis information.
        /// </summary>
        public IYAxisInformation YAxisInformation { get; }

        /// <inheritdoc />
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// Gets the noise figure against frequency; points go as far as the shorter of the two
        /// arrays, and a hidden Y axis attribute gives no points.
        /// </summary>
        public PointWaveform NoiseFigureTrace
        {
            get
            {
                var frequencies = (_frequencyListAttribute as IArrayAttribute<double>)?.CurrentValue ?? new double[0];
                var values = _yAxisAttribute.Viewable ? (_yAxisAttribute as IArrayAttribute<double>)?.CurrentValue ?? new double[0] : new double[0];
                var points = frequencies.Zip(values, (frequency, value) => new Point(frequency, value)).ToArray();
                return new PointWaveform(Label, points);
            }
        }

        /// <summary>
        /// Gets the noise figure waveform whatever the selection, as the trace has no repetitions.
        /// </summary>
        public IEnumerable<PointWaveform> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndexValues)
        {
            return GetDefaultTraceData();
        }

        /// <summary>
        /// Gets the noise figure waveform when it holds points.
        /// </summary>
        public IEnumerable<PointWaveform> GetDefaultTraceData()
        {
            var noiseFigureTrace = NoiseFigureTrace;
            return noiseFigureTrace.SampleCount > 0 ? new[] { noiseFigureTrace } : Enumerable.Empty<PointWaveform>();
        }

        /// <summary>
        /// Reads the frequency list together with the noise figure values.
        /// </summary>
        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            _frequencyListAttribute.Query(driverOperations, null);
            base.UpdateResults(driverOperations, collectionManager);
        }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return TraceUtility.CreatePointWaveformArrayTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Exports the noise figure against frequency under the measurement name.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var pointWaveforms = GetDefaultTraceData().ToList();
            if (!pointWaveforms.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            return new PointsArrayDataItem(Strings.NF, pointWaveforms, parent).ToEnumerable();
        }
    }
}
