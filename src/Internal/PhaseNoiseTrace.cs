using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Phase noise trace: one point waveform of noise density against offset frequency for each
    /// data attribute, exported under the graph title with an X and Y column label for each.
    /// </summary>
    internal sealed class PhaseNoiseTrace : BaseTrace, IPhaseNoiseTrace
    {
        private const double DefaultYAxisMinimum = -180.0;
        private const double DefaultYAxisMaximum = 0.0;
        private readonly IEnumerable<IDriverAttribute> _dataAttributes;
        private readonly string _graphTitle;
        private readonly IEnumerable<string> _axisLabels;
        private readonly DefaultGraphConfiguration _graphConfiguration;

        /// <summary>
        /// The axis labels come in X/Y pairs, one pair for each data attribute in the same order.
        /// </summary>
        public PhaseNoiseTrace(
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange,
            List<IDriverAttribute> dataAttributes,
            string graphTitle,
            List<string> axisLabels)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  new EmptyPlotManager(dataAttributes))
        {
            _dataAttributes = dataAttributes;
            _graphTitle = graphTitle;
            _axisLabels = axisLabels;
            _graphConfiguration = new DefaultGraphConfiguration(
                DefaultYAxisMinimum,
                DefaultYAxisMaximum,
                Units.DecibelMilliWattsPerHertz,
                true,
                true,
                new DoubleXAxisGraphConfiguration(Units.Hertz, 4));
        }

        /// <inheritdoc />
        public override IGraphConfiguration GraphConfiguration => _graphConfiguration;

        /// <summary>
        /// One legend label for each data attribute.
        /// </summary>
        public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceAttributes(_dataAttributes);

        /// <summary>
        /// Gets the point waveforms of the viewable data attributes that hold samples.
        /// </summary>
        public ICollection<PointWaveform> PointWaveforms => _dataAttributes.SelectMany(TraceUtility.CreatePointWaveforms).ToList();

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new PhaseNoiseTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// Exports all point waveforms in one item; the type row carries the X/Y label pair of the
        /// data attribute each waveform comes from.
        /// </summary>
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            var axisLabels = _axisLabels.ToList();
            var pointWaveforms = new List<PointWaveform>();
            var typeLabels = new List<string>();
            var attributeIndex = 0;
            foreach (var dataAttribute in _dataAttributes)
            {
                foreach (var pointWaveform in TraceUtility.CreatePointWaveforms(dataAttribute))
                {
                    pointWaveforms.Add(pointWaveform);
                    typeLabels.AddRange(axisLabels.Skip(2 * attributeIndex).Take(2));
                }

                attributeIndex++;
            }

            if (!pointWaveforms.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            return new PointsArrayDataItem(_graphTitle, pointWaveforms, new TabularDataItemRow("Type", typeLabels.ToArray()), parent).ToEnumerable();
        }
    }
}
