// Stand-in for the driver layer's base of measurements: builds a measurement's settings, results, traces and
// results table, reads them from the driver session and hands them to data capture.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A measurement of a mode. It is enabled through its enabled setting, runs together with the other
    /// measurements, and shows its results while it is enabled.
    /// </summary>
    public abstract class Measurement : IMeasurement, IMeasurementDataCapture
    {
        private readonly List<IDriverAttribute> _attributes;
        private readonly List<IDriverAttribute> _results;
        private readonly List<IRepeatedAttributesCollection> _attributeCollections;
        private readonly List<IRepeatedAttributesCollection> _resultCollections;
        private readonly List<ITrace> _traces;
        private readonly MeasurementResults _measurementResults;

        /// <summary>
        /// Creates the measurement's enabled setting, then its other settings, results, collections and traces.
        /// </summary>
        protected Measurement(string name, string enabledTag, IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection markerCollection, AttributeCreationInfo attributeCreationInfo)
        {
            this.Name = name;
            this.MeasurementEnabledAttribute = new DriverBooleanAttribute(enabledTag, name, name, (bool)SpecAn.Defaults[enabledTag]);
            this._attributes = new List<IDriverAttribute> { this.MeasurementEnabledAttribute };
            this._attributes.AddRange(this.CreateAttributes());
            this._results = this.CreateResults().ToList();
            this._attributeCollections = this.CreateAttributeCollections(attributeCreationInfo).ToList();
            this._resultCollections = this.CreateResultCollections().ToList();
            this._traces = this.CreateTraces(modeAttributes, this._resultCollections, markerCollection).ToList();
            var formatter = new ResultsFormatter(name, this._results.Select(result => result.Tag));
            this._measurementResults = new MeasurementResults(this._results, this._resultCollections, formatter);
            this.ResultsTablesGroupings = new[] { new ResultsTablesGrouping(name, this._measurementResults, "Results", formatter) };
            this.SettingsPanel = new MeasurementSettingsPanel(name, this._attributes.Select(attribute => attribute.Tag).ToList(), this.MeasuredCollectionIndexTag, this.MeasuredCollectionAttributeTags);
        }

        /// <inheritdoc />
        public string Name { get; }

        /// <summary>
        /// Gets the index tag of the mode's repeated settings that the measurement measures group by group, which its
        /// panel shows; null when it measures none.
        /// </summary>
        protected virtual string MeasuredCollectionIndexTag => null;

        /// <summary>
        /// Gets the tags of the settings of each group that the measurement's panel shows.
        /// </summary>
        protected virtual IEnumerable<string> MeasuredCollectionAttributeTags => null;

        /// <summary>
        /// Gets the name, which is short already.
        /// </summary>
        public string ShortName => this.Name;

        /// <inheritdoc />
        public bool Enabled => ((IBooleanAttribute)this.MeasurementEnabledAttribute).CurrentValue;

        /// <summary>
        /// Gets true: the session runs every enabled measurement on one acquisition.
        /// </summary>
        public bool SupportsCompositeMeasurement => true;

        /// <inheritdoc />
        public IDriverAttribute MeasurementEnabledAttribute { get; }

        /// <inheritdoc />
        public IMeasurementSettingsPanel SettingsPanel { get; }

        /// <inheritdoc />
        public IEnumerable<IDriverAttribute> Attributes => this._attributes;

        /// <inheritdoc />
        public IEnumerable<IRepeatedAttributesCollection> AttributeCollections => this._attributeCollections;

        /// <inheritdoc />
        public IEnumerable<ITrace> Traces => this._traces;

        /// <summary>
        /// Gets every trace: each one is shown when the measurement is enabled.
        /// </summary>
        public IEnumerable<ITrace> DefaultVisibleTraces => this._traces;

        /// <inheritdoc />
        public IEnumerable<IResultsTablesGrouping> ResultsTablesGroupings { get; }

        /// <summary>
        /// Gets the traces, then the results table.
        /// </summary>
        public IEnumerable<IResult> AvailableResults => this._traces.Concat<IResult>(this.ResultsTablesGroupings);

        /// <summary>
        /// Gets the scalar results.
        /// </summary>
        public IEnumerable<IDriverAttribute> PrimaryResultsAttributes => this._results;

        /// <inheritdoc />
        public IEnumerable<IRepeatedAttributesCollection> GetAllCollections()
        {
            return this._attributeCollections.Concat(this._resultCollections).ToList();
        }

        /// <summary>
        /// Lets each setting and collection write itself to the session when it changed, then sizes the result
        /// collections to the groups the session now has, such as its carriers.
        /// </summary>
        public void CheckForConfigure(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager, IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IDriverAttribute> changedAttributes)
        {
            this._attributes.ForEach(attribute => attribute.CheckForConfigure(modeAttributes, changedAttributes, deviceCapabilities, driverOperations));
            this._attributeCollections.ForEach(collection => collection.CheckForConfigure(modeAttributes, collectionManager, changedAttributes, deviceCapabilities, driverOperations));
            this._resultCollections.ForEach(collection => collection.QueryCountAttributes(driverOperations, collectionManager));
        }

        /// <summary>
        /// Checks the settings and traces, and makes the results and the data of the traces available only while the
        /// measurement is enabled.
        /// </summary>
        public void CheckState(IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager, IEnumerable<IDriverAttribute> modeAttributes)
        {
            this._attributes.ForEach(attribute => attribute.CheckState(modeAttributes, deviceCapabilities));
            this._attributeCollections.ForEach(collection => collection.CheckState(modeAttributes, collectionManager, deviceCapabilities));
            foreach (var result in this._results.Concat(this._traces.SelectMany(trace => trace.GetAttributesDeterminingTraceAvailability())))
            {
                if (this.Enabled)
                {
                    result.MarkAvailable();
                }
                else
                {
                    result.MarkNotAvailable();
                }
            }

            this._traces.ForEach(trace => trace.CheckState(modeAttributes, collectionManager, deviceCapabilities));
        }

        /// <summary>
        /// Reads the settings and collections from the session.
        /// </summary>
        public void Query(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager)
        {
            this._attributes.ForEach(attribute => attribute.Query(driverOperations));
            this._attributeCollections.ForEach(collection => collection.Query(driverOperations, false, collectionManager));
        }

        /// <summary>
        /// Reads the settings and collections from the session without validating it first.
        /// </summary>
        public void QueryUnvalidated(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager)
        {
            this._attributes.ForEach(attribute => attribute.QueryUnvalidated(driverOperations));
            this._attributeCollections.ForEach(collection => collection.QueryUnvalidated(driverOperations, false, collectionManager));
        }

        /// <summary>
        /// Asks the session which settings it holds; collections size themselves with <paramref name="contextSpecificQueryAction"/> first.
        /// </summary>
        public void QueryAuthorship(Action<IDriverAttribute> contextSpecificQueryAction, IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            this._attributes.ForEach(attribute => attribute.QueryAuthorship(driverOperations));
            this._attributeCollections.ForEach(collection => collection.QueryAuthorship(contextSpecificQueryAction, driverOperations, collectionManager));
        }

        /// <summary>
        /// Reads the results and the traces from the session.
        /// </summary>
        public void UpdateResults(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IEnumerable<IDriverAttribute> modeAttributes, IRepeatedAttributeSourceManager collectionManager)
        {
            this._results.ForEach(result => result.Query(driverOperations));
            this._resultCollections.ForEach(collection => collection.Query(driverOperations, false, collectionManager));
            this._traces.ForEach(trace => trace.UpdateResults(driverOperations, collectionManager));
        }

        /// <summary>
        /// Collects the settings, results, collections and traces.
        /// </summary>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var attributes = new List<IAttribute>(this._attributes);
            attributes.AddRange(this._results);
            attributes.AddRange(this.GetAllCollections().SelectMany(collection => collection.CollectSynchronizedAttributes()));
            attributes.AddRange(this._traces.SelectMany(trace => trace.CollectSynchronizedAttributes()));
            return attributes.Distinct().ToList();
        }

        /// <summary>
        /// Returns the enabled setting, which shows or hides the results, and what shows or hides the settings.
        /// </summary>
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange(IEnumerable<IDriverAttribute> modeAttributes)
        {
            var attributes = new List<IAttribute> { this.MeasurementEnabledAttribute };
            attributes.AddRange(this._attributes.SelectMany(attribute => attribute.GetAttributesCausingVisibilityChange(modeAttributes)));
            return attributes;
        }

        /// <inheritdoc />
        public abstract IEnumerable<IDriverAttribute> CreateAttributes();

        /// <inheritdoc />
        public abstract IEnumerable<IDriverAttribute> CreateResults();

        /// <summary>
        /// Creates none: the stand-in measurements have no repeated settings.
        /// </summary>
        public virtual IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo)
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        /// <summary>
        /// Creates none: a measurement without repeated results.
        /// </summary>
        public virtual IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        /// <inheritdoc />
        public abstract IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);

        /// <summary>
        /// Returns none: every default of the measurement is the driver's.
        /// </summary>
        public IEnumerable<IAttribute> GetAttributesThatOverrideDriverDefault()
        {
            return Enumerable.Empty<IAttribute>();
        }

        /// <summary>
        /// Clears the results and traces; with <paramref name="clearOnlyUnavailableResults"/> only those not available.
        /// </summary>
        public void ClearResults(bool clearOnlyUnavailableResults)
        {
            this._results.Where(result => !clearOnlyUnavailableResults || !result.Available).ToList().ForEach(result => result.ResetValueToDefault());
            this._traces.Where(trace => !clearOnlyUnavailableResults || !trace.Available).ToList().ForEach(trace => trace.Clear());
        }

        /// <summary>
        /// Resets the traces' display settings, which only the front end holds.
        /// </summary>
        public void ResetUIOnlyAttributes(AttributeResetReason attributeResetReason)
        {
            this._traces.ForEach(trace => trace.ResetUIOnlyAttributes(attributeResetReason));
        }

        /// <summary>
        /// Exchanges each trace's display settings in a trace list, each entry named by the trace.
        /// </summary>
        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            var configurationLexicon = (ConfigurationLexicon)lexicon;
            if (export)
            {
                var traces = new JArray();
                foreach (var trace in this._traces)
                {
                    var traceObject = new JObject { [configurationLexicon.Trace] = trace.NameForConfigurationExchange };
                    trace.ExchangeConfiguration(lexicon, traceObject, true);
                    traces.Add(traceObject);
                }

                container[configurationLexicon.TraceGroup] = traces;
                return;
            }

            if (container[configurationLexicon.TraceGroup] is JArray importedTraces)
            {
                foreach (var traceObject in importedTraces.OfType<JObject>())
                {
                    var name = (string)traceObject[configurationLexicon.Trace];
                    this._traces.FirstOrDefault(trace => trace.NameForConfigurationExchange == name)?.ExchangeConfiguration(lexicon, traceObject, false);
                }
            }
        }

        /// <summary>
        /// Captures the settings, the results table and the data of the traces.
        /// </summary>
        MeasurementDataCaptureItem IMeasurementDataCapture.CollectDataItems(IEnumerable<IDriverAttribute> modeAttributes, IDataItem parent)
        {
            var configuration = DataCaptureConfigurationUtility.CollectConfigurationDataItem(parent, this._attributes.Select(attribute => attribute.Tag).ToList(), this._attributes);
            var results = new ResultsDataCapture(new IMeasurementResults[] { this._measurementResults }).CollectDataItems(parent);
            var traces = this._traces.Where(trace => trace.SupportsDataCapture).OfType<ITraceDataCapture>().Select(trace => trace.CollectDataItems(parent)).ToList();
            return new MeasurementDataCaptureItem(this, configuration, results, traces);
        }
    }
}
