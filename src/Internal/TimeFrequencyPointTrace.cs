using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Trace of one point waveform of frequency against time; the data is exported under the
    /// measurement name.
    /// </summary>
    internal sealed class TimeFrequencyPointTrace : BaseTrace, ITimeFrequencyPointTrace
    {
        private const double DefaultYAxisLimit = 1e6;
        private readonly string _measurementName;
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// The Y axis shows frequency in Hz from -1 MHz to 1 MHz until auto scale fits it, and the
        /// X axis shows time in seconds.
        /// </summary>
        public TimeFrequencyPointTrace(
            IDriverAttribute pointWaveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string measurementName,
            string nameForConfigurationExchange)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(new List<IDriverAttribute> { pointWaveformAttribute }))
        {
            _measurementName = measurementName;
            _graphConfiguration = new DefaultGraphConfiguration(-DefaultYAxisLimit, DefaultYAxisLimit, Units.Hertz, true, true, new DoubleXAxisGraphConfiguration(Units.Seconds, 4));
        }

        /// <inheritdoc />
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// Gets the first point waveform of the data attribute, or an empty one before any data.
        /// </summary>
        public PointWaveform PointWaveform => CollectPointWaveforms().FirstOrDefault() ?? PointWaveform.Empty;

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new TimeFrequencyPointTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Exports the point waveforms under the measurement name.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var pointWaveforms = CollectPointWaveforms().ToList();
            if (!pointWaveforms.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            return new PointsArrayDataItem(_measurementName, pointWaveforms, parent).ToEnumerable();
        }

        private IEnumerable<PointWaveform> CollectPointWaveforms()
        {
            return DataAttributesCollection.CollectAttributesForCurrentIndex(false).SelectMany(TraceUtility.CreatePointWaveforms);
        }
    }
}
