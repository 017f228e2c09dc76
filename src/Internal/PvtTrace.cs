/*
 * Power-versus-time trace over float analog waveforms, built from either a repeated attributes
 * collection or a plain list of attributes. The first leaf attribute supplies the y-axis label
 * and, after each results update, the units of the graph's y-axis maximum. Legend labels and
 * default trace data come from the viewable first-or-default leaf attributes, while selected-index
 * data comes from the attributes at those indices. Export goes through the base repeated-data
 * helper with analog waveform factories.
 */
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PvtTrace : BaseAnalogPowerWaveformTrace, IPvtTrace
    {
        /// <summary>
        /// The two constructors pass the same base arguments, each with a new marker collection,
        /// and differ only in whether data attributes arrive as a repeated collection or a list.
        /// </summary>
        public PvtTrace(IRepeatedAttributesCollection pvtTraceRepeatedAttributesCollection, IDriverAttribute referenceLevelAttribute, IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, string label, string nameForConfigurationExchange)
            : base(referenceLevelAttribute, attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), -1, label, nameForConfigurationExchange, pvtTraceRepeatedAttributesCollection)
        {

        }

        public PvtTrace(IEnumerable<IDriverAttribute> pvtTraceAttribute, IDriverAttribute referenceLevelAttribute, IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, string label, string nameForConfigurationExchange) : base(referenceLevelAttribute, attributesDeterminingTraceAvailability, false, new DefaultMarkerCollection(), -1, label, nameForConfigurationExchange, pvtTraceAttribute)
        {
        }

        public override IEnumerable<string> PlotLegendLabels => CollectPlotLegendLabelsFromTraceAttributes(DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().Where(x => x.Viewable));
        /// <summary>
        /// Requires a first leaf attribute that is a FloatWaveformAttribute; an empty collection
        /// makes First throw, and another attribute type makes the cast throw.
        /// </summary>
        public string YAxisLabel => ((FloatWaveformAttribute) DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().First()).Units.FormattedUnits;

        // determines the screen unit for the y-Axis graph labels
        public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            // Units are copied only after the base update; this requires GraphConfiguration to be
            // an AnalogPowerGraphConfiguration, or the cast throws.
            base.UpdateResults(driverOperations, collectionManager);
            var pvtTraceUnit = ((FloatWaveformAttribute) DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().First()).Units;
            ((AnalogPowerGraphConfiguration) GraphConfiguration).YAxisMaximumAttribute.Units = pvtTraceUnit;
        }

        public IEnumerable<AnalogWaveform<float>> GetTraceDataForSelectedIndices(IEnumerable<int> selectedIndices)
        {
            // Collects the attributes at the given indices, keeps the viewable ones and yields
            // each one's current float waveform; the query is lazy, so values are read when it is
            // enumerated.
            var dataArray = DataAttributesCollection.CollectAttributes(selectedIndices).Where(attribute => attribute.Viewable).Select(x => (x as FloatWaveformAttribute)?.CurrentValue);
            if (dataArray != null) return dataArray;


            return Enumerable.Empty<AnalogWaveform<float>>();
        }

        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
            => CollectRepeatedTraceDataItem(CreateAnalogWaveforms, CreateAnalogWaveformDataItem, parent);

        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
            => new PvtTraceViewModel(this, Label, instrumentViewModel);

        public IEnumerable<AnalogWaveform<float>> GetDefaultTraceData()
        {
            // Works like GetTraceDataForSelectedIndices but over the first-or-default leaf
            // attributes, with no index selection.
            var dataArray = DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().Where(attribute => attribute.Viewable).Select(x => (x as FloatWaveformAttribute)?.CurrentValue);
            if (dataArray != null) return dataArray;
            return Enumerable.Empty<AnalogWaveform<float>>();
        }
    }
}
