/*
 * Exposes a polar chart trace whose data are complex waveforms held in visible plot data
 * attributes, and turns them into magnitude and phase points for display and export. TraceData
 * takes the first waveform of each visible complex-array attribute that has values, and the view
 * model reads it from there. CollectTraceDataItems hands a complex waveform factory and
 * CreatePointsArrayDataItem to the base repeated-collection helper. The result is a points array
 * data item paired with the frequency list attribute and a header row.
 */
using NationalInstruments.InstrumentFramework.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PolarChartTrace : BaseTrace, IPolarChartTrace
    {
        /// <summary>
        /// Given to every exported data item so its points can be paired with frequencies; this
        /// class stores it and never reads it.
        /// </summary>
        private readonly IDriverAttribute _frequencyListAttribute;

        /// <summary>
        /// Each trace gets its own DefaultMarkerCollection; the availability attributes, label,
        /// exchange name and plot manager go straight to the base.
        /// </summary>
        public PolarChartTrace(IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, string label, string nameForConfigurationExchange, IDriverAttribute frequencyListAttribute, IPlotManager plotManager) :
            base(attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), -1, label, nameForConfigurationExchange, plotManager)
        {
            _frequencyListAttribute = frequencyListAttribute;
        }

        /// <summary>
        /// Attributes whose current value is empty are skipped, so First cannot throw; only the
        /// first waveform of each remaining attribute is kept, and any later ones are ignored.
        /// </summary>
        public IEnumerable<GenericWaveform<ComplexSingle>> TraceData => VisiblePlotDataAttributes.OfType<ComplexSingleEnumerableArrayAttribute>()
                                                                                               .Where(attribute => attribute.CurrentValue.Any())
                                                                                               .Select(attribute => attribute.CurrentValue.First());

        /// <summary>
        /// Returns null: this trace supplies no graph configuration.
        /// </summary>
        public override IGraphConfiguration GraphConfiguration => null;

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
            => CollectRepeatedTraceDataItem(TraceUtility.CreateComplexSingleArrayWaveforms, CreatePointsArrayDataItem, parent);

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
            => new PolarChartTraceViewModel(this, Label, instrumentViewModel);

        private PointsArrayWithFrequencyListDataItem CreatePointsArrayDataItem(IEnumerable<GenericWaveform<ComplexSingle>> complexWaveforms, IDataItem parent)
        {
            var pointWaveforms = new List<PointWaveform>();

            foreach (var complexWaveform in complexWaveforms)
            {
                // Each complex sample becomes a point with X as linear magnitude and Y as phase in
                // degrees; for example 0+1i has magnitude 1 and phase π/2, giving the point (1,
                // 90).
                var points = complexWaveform.Samples.Select(x => new Point(x.Magnitude, RadiansToDegrees(x.Phase)));
                // ToArray runs the lazy Select once, so the computed points are stored in the
                // waveform.
                var pointWaveform = new PointWaveform(complexWaveform.ChannelName, points.ToArray());
                pointWaveforms.Add(pointWaveform);
            }

            // The header has one frequency column, then a magnitude and a phase column for each
            // waveform, so two waveforms give five names: Frequency, Magnitude, Phase, Magnitude,
            // Phase.
            var tableColumnNamesForType = new[] { "Frequency (Hz)" }.Concat(
                                                         pointWaveforms.SelectMany(_ => new[]
                                                                                        {
                                                                                            "Magnitude (linear)",
                                                                                            $"Phase ({Strings.AngleDegrees})"
                                                                                        }));
            var tableDataRow = new TabularDataItemRow("Type", tableColumnNamesForType.ToArray());
            return new PointsArrayWithFrequencyListDataItem(Label, pointWaveforms, _frequencyListAttribute, tableDataRow, parent);
        }

        /// <summary>
        /// Multiplies by 180/π, so π radians gives 180 degrees.
        /// </summary>
        private double RadiansToDegrees(double radians) => radians * (180.0 / Math.PI);
    }
}
