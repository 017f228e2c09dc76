/*
 * Fixed key strings for exchanging signal-analyzer configuration. Each public property returns one
 * private constant, and InstrumentCategory overrides the base lexicon's category. Changing a
 * constant's text changes the key every user of this lexicon reads or writes. Some constant names
 * differ from the text they hold, so the text is what matters, not the constant name.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ConfigurationLexicon : BaseConfigurationLexicon
    {
        #region Constants
        // Configuration keys

        private const string AutoScaleKey = "AutoScale";
        private const string DataSourceKey = "DataSource";
        private const string DataSourceFilePathKey = "DataSourceFilePath";
        private const string FrequencyAxisTypeKey = "FrequencyAxisType";
        /// <summary>
        /// The key text is "LockYMaxToReferenceLevel", which is longer than the constant and
        /// property names suggest.
        /// </summary>
        private const string LockToReferenceKey = "LockYMaxToReferenceLevel";
        /// <summary>
        /// Unlike the other keys, this value is a category name with spaces. It is exposed only
        /// through the InstrumentCategory override.
        /// </summary>
        private const string InstrumentCategoryKey = "RF Signal Analyzer";
        private const string LoadedInDriverKey = "LoadedInDriver";
        private const string ModeKey = "Mode";
        private const string ModeGroupKey = "Modes";
        private const string MeasurementKey = "Measurement";
        private const string MeasurementGroupKey = "Measurements";
        private const string TraceKey = "Trace";
        private const string TraceGroupKey = "Traces";
        private const string TraceMarkerIndexKey = "MarkerIndex";
        private const string XAxisAutoScaleKey = "XAxisAutoScale";
        /// <summary>
        /// These constant names shorten "XAxis" to "X", but the key text and the public property
        /// names keep the full "XAxis" form.
        /// </summary>
        private const string XMaximumKey = "XAxisMaximum";
        private const string XMinimumKey = "XAxisMinimum";
        private const string YAxisRangeKey = "YAxisRange";
        private const string YMaximumKey = "YAxisMaximum";
        private const string YMinimumKey = "YAxisMinimum";
        #endregion
        
        public string AutoScale => AutoScaleKey;
        public string DataSource => DataSourceKey;
        public string DataSourceFilePath => DataSourceFilePathKey;
        public string FrequencyAxisType => FrequencyAxisTypeKey;
        /// <summary>
        /// This is the only member here that overrides the base lexicon; all the others are new
        /// properties.
        /// </summary>
        public override string InstrumentCategory => InstrumentCategoryKey;
        public string LoadedInDriver => LoadedInDriverKey;
        public string LockToReference => LockToReferenceKey;
        public string Mode => ModeKey;
        public string ModeGroup => ModeGroupKey;
        public string Measurement => MeasurementKey;
        public string MeasurementGroup => MeasurementGroupKey;
        public string Trace => TraceKey;
        public string TraceGroup => TraceGroupKey;
        public string TraceMarkerIndex => TraceMarkerIndexKey;
        public string XAxisAutoScale => XAxisAutoScaleKey;
        public string XAxisMaximum => XMaximumKey;
        public string XAxisMinimum => XMinimumKey;
        public string YAxisRange => YAxisRangeKey;
        public string YAxisMaximum => YMaximumKey;
        public string YAxisMinimum => YMinimumKey;
    }
}
