using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Common state and behavior of every trace: the data attributes come from a plot manager,
    /// the markers from a marker collection, and the index selectors from the levels of the data
    /// attribute collection.
    /// </summary>
    internal abstract class BaseTrace : ITrace, ITraceDataCapture
    {
        private readonly IEnumerable<IDriverAttribute> _attributesDeterminingTraceAvailability;
        private readonly IPlotManager _plotManager;

        protected BaseTrace(
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool supportsMarker,
            IMarkerCollection markerCollection,
            long associatedMarkerTrace,
            string label,
            string nameForConfigurationExchange,
            IPlotManager plotManager)
        {
            _attributesDeterminingTraceAvailability = attributesDeterminingTraceAvailability;
            SupportsMarker = supportsMarker;
            MarkerCollection = markerCollection;
            AssociatedMarkerTrace = associatedMarkerTrace;
            Label = label;
            NameForConfigurationExchange = nameForConfigurationExchange;
            _plotManager = plotManager;

            // The marker index starts at the marker the collection enables first for this trace.
            if (SupportsMarker)
            {
                MarkerIndexAttribute = AttributeFactory.CreateEnumAttribute(
                    AttributeAccessBehavior.AlwaysReadWrite,
                    UpdateBehavior.Immediate,
                    new HelpSource(),
                    MarkerCollection.GetIndexAttributeEnumValuePairs(),
                    MarkerCollection.GetDefaultMarkerIndexForMarkerTrace(AssociatedMarkerTrace));
            }
        }

        /// <summary>
        /// Gets the identifier of the trace, which is its unique name for configuration exchange.
        /// </summary>
        public string Identifier => NameForConfigurationExchange;

        /// <summary>
        /// Gets whether the trace is available: every attribute determining availability is
        /// viewable and at least one data attribute is viewable.
        /// </summary>
        public bool Available => _attributesDeterminingTraceAvailability.All(attribute => attribute.Viewable) && _plotManager.AnyDataAttributeViewable;

        /// <summary>
        /// Gets the label of the trace.
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// Gets whether the trace supports markers.
        /// </summary>
        public bool SupportsMarker { get; }

        /// <summary>
        /// Gets the active marker index; null when the trace does not support markers.
        /// </summary>
        public IEnumAttribute<int> MarkerIndexAttribute { get; }

        /// <summary>
        /// Gets the markers of the trace.
        /// </summary>
        public IMarkerCollection MarkerCollection { get; }

        /// <summary>
        /// Gets the identifier the markers use to attach to this trace.
        /// </summary>
        public long AssociatedMarkerTrace { get; }

        /// <summary>
        /// Gets the name used when the configuration is exported or imported.
        /// </summary>
        public string NameForConfigurationExchange { get; }

        /// <summary>
        /// Gets the graph configuration of the trace.
        /// </summary>
        public abstract IGraphConfiguration GraphConfiguration { get; }

        /// <summary>
        /// Gets whether peak search can be used; by default whenever markers are supported.
        /// </summary>
        public virtual bool SupportsPeakSearchOperations => SupportsMarker;

        /// <summary>
        /// Gets whether the trace data is written by data capture.
        /// </summary>
        public virtual bool SupportsDataCapture => true;

        /// <summary>
        /// Gets whether the user can choose among several plots, which is the case when the plot
        /// manager holds plot specifications.
        /// </summary>
        public bool SupportsMultiplePlotsSelection => _plotManager.PlotSpecifications.Any();

        /// <summary>
        /// Gets the legend labels; by default the labels of the viewable plots.
        /// </summary>
        public virtual IEnumerable<string> PlotLegendLabels => ViewablePlotSpecifications.Select(plotSpecification => plotSpecification.Label);

        /// <summary>
        /// Gets the plots that can be shown.
        /// </summary>
        public IEnumerable<IPlotSpecification> ViewablePlotSpecifications => _plotManager.PlotSpecifications.Where(plotSpecification => plotSpecification.Viewable);

        /// <summary>
        /// Gets the data attributes of the viewable plots that the user has made visible.
        /// </summary>
        public IEnumerable<IDriverAttribute> VisiblePlotDataAttributes => ViewablePlotSpecifications
            .Where(plotSpecification => plotSpecification.VisibilityAttribute.CurrentValue)
            .Select(plotSpecification => plotSpecification.DataAttribute);

        /// <summary>
        /// Gets the collection holding the data attributes of the trace.
        /// </summary>
        protected IRepeatedAttributesCollection DataAttributesCollection => _plotManager.DataAttributesCollection;

        /// <summary>
        /// Creates the view model of the trace.
        /// </summary>
        public abstract ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel);

        /// <summary>
        /// Creates the data items that data capture writes for this trace.
        /// </summary>
        public abstract IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent);

        /// <summary>
        /// Creates the container that shows the trace, its markers and its index selectors.
        /// </summary>
        public IResultViewModel CreateResultViewModel(IInstrumentViewModel instrumentViewModel, IMeasurement measurement, IArrayAttribute<int> selectedIndicesArrayAttribute)
        {
            return new TraceContainerViewModel(instrumentViewModel, this, measurement, selectedIndicesArrayAttribute);
        }

        /// <summary>
        /// Creates one index selector for each level of the data attribute collection, each at its
        /// first entry.
        /// </summary>
        public IEnumerable<IEnumAttribute<int>> CreateIndexAttributes()
        {
            return UpdateIndexAttributes(Enumerable.Empty<int>());
        }

        /// <summary>
        /// Creates one index selector for each level of the data attribute collection, each at the
        /// selected entry of its level; a missing or out-of-range selection falls back to 0.
        /// </summary>
        public IEnumerable<IEnumAttribute<int>> UpdateIndexAttributes(IEnumerable<int> selectedIndices)
        {
            var indexAttributes = new List<IEnumAttribute<int>>();
            var selected = selectedIndices.ToList();
            var collection = DataAttributesCollection;

            // A collection without an index attribute holds a fixed set of attributes and needs no
            // selector; a repeated collection is followed down through the selected entry.
            while (collection?.IndexAttribute != null)
            {
                var level = indexAttributes.Count;
                var selectedIndex = level < selected.Count ? selected[level] : 0;
                if (selectedIndex < 0 || selectedIndex >= collection.Count)
                {
                    selectedIndex = 0;
                }

                indexAttributes.Add(CreateIndexAttribute(collection.GroupName, collection.Count, selectedIndex));
                collection = collection.HasChildRepeatedCollections
                    ? collection.GetRepeatedAttributeCollectionsForIndex(selectedIndex).FirstOrDefault()
                    : null;
            }

            return indexAttributes;
        }

        /// <summary>
        /// Resets the data attributes of the trace.
        /// </summary>
        public virtual void Clear()
        {
            _plotManager.Clear();
        }

        /// <summary>
        /// Fetches the trace data.
        /// </summary>
        public virtual void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            _plotManager.UpdateResults(driverOperations, collectionManager);
        }

        /// <summary>
        /// Gets the data attribute collections of the trace.
        /// </summary>
        public IEnumerable<IRepeatedAttributesCollection> GetAllCollections()
        {
            return _plotManager.GetAllCollections();
        }

        /// <summary>
        /// Checks the state of the data attributes and of the graph configuration, and keeps the
        /// marker index choices in step with the markers of the collection.
        /// </summary>
        public virtual void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities)
        {
            _plotManager.CheckState(attributes, collectionManager, deviceCapabilities);
            GraphConfiguration?.CheckState();

            if (SupportsMarker)
            {
                // The choices are rebuilt only when the markers changed, so the index is not
                // marked dirty on every check.
                var markerIndexPairs = MarkerCollection.GetIndexAttributeEnumValuePairs();
                if (!markerIndexPairs.Keys.OrderBy(index => index).SequenceEqual(MarkerIndexAttribute.SupportedEnumValueInformationPairs.Keys.OrderBy(index => index)))
                {
                    MarkerIndexAttribute.UpdateSupportedEnumValuePairsAndValue(markerIndexPairs, MarkerIndexAttribute.CurrentValue);
                }
            }
        }

        /// <summary>
        /// Gets the attributes the fetched data is synchronized against.
        /// </summary>
        public virtual IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return _plotManager.CollectSynchronizedAttributes();
        }

        /// <summary>
        /// Gets the attributes given as determining availability, followed by the data attributes
        /// that determine it.
        /// </summary>
        public IEnumerable<IDriverAttribute> GetAttributesDeterminingTraceAvailability()
        {
            return _attributesDeterminingTraceAvailability.Concat(_plotManager.GetAttributesDeterminingTraceAvailability()).ToList();
        }

        /// <summary>
        /// Creates the view model attribute of the marker index; null when the trace does not
        /// support markers.
        /// </summary>
        public IViewModelAttribute CreateTraceMarkerIndexViewModel(IInstrument instrument)
        {
            return MarkerIndexAttribute?.CreateEnumViewModelAttribute(instrument);
        }

        /// <summary>
        /// Returns the graph configuration, the plot visibilities, the index selections and the
        /// marker index to their defaults.
        /// </summary>
        public virtual void ResetUIOnlyAttributes(AttributeResetReason attributeResetReason)
        {
            GraphConfiguration?.ResetValuesToDefault();
            _plotManager.ResetUIOnlyAttributes();
            MarkerIndexAttribute?.ResetValueToDefault();
        }

        /// <summary>
        /// Reads the count attributes of the data collection from the driver.
        /// </summary>
        public void Query(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            _plotManager.Query(driverOperations, collectionManager);
        }

        /// <summary>
        /// Exports or imports the marker index and the graph configuration.
        /// </summary>
        public virtual void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            if (SupportsMarker)
            {
                lexicon.ExchangeConfiguration(container, ((ConfigurationLexicon)lexicon).TraceMarkerIndex, MarkerIndexAttribute, export);
            }

            GraphConfiguration?.ExchangeConfiguration(lexicon, container, export);
        }

        /// <summary>
        /// Collects the marker table and the data items of the trace for data capture.
        /// </summary>
        public TraceDataCaptureItem CollectDataItems(IDataItem parent)
        {
            return new TraceDataCaptureItem(this, CollectMarkerResults(parent), CollectTraceDataItems(parent));
        }

        /// <summary>
        /// Gets the legend labels of the given attributes, one for each attribute.
        /// </summary>
        protected static IEnumerable<string> CollectPlotLegendLabelsFromTraceAttributes(IEnumerable<IAttribute> attributes)
        {
            return attributes.Select(attribute => attribute.Label).ToList();
        }

        /// <summary>
        /// Gets the legend labels of the given array attributes; each attribute gives one label for
        /// each of its plots.
        /// </summary>
        protected static IEnumerable<string> CollectPlotLegendLabelsFromTraceArrayAttributes(IEnumerable<IAttribute> attributes, Func<IAttribute, IEnumerable<string>> collectPlotLegendLabels)
        {
            return attributes.SelectMany(attribute => collectPlotLegendLabels(attribute) ?? Enumerable.Empty<string>()).ToList();
        }

        /// <summary>
        /// Wraps a fixed set of data attributes as a collection without repetitions.
        /// </summary>
        protected static IRepeatedAttributesCollection CreateDefaultTraceCollection(IEnumerable<IDriverAttribute> dataAttributes)
        {
            return new DefaultTraceDataAttributesCollection(dataAttributes);
        }

        /// <summary>
        /// Creates one data item for each entry of the data attribute collection that gives
        /// waveforms; a repeated entry is named in a custom header row of its item.
        /// </summary>
        protected IEnumerable<IDataItem> CollectRepeatedTraceDataItem<TWaveform, TDataItem>(
            Func<IDriverAttribute, IEnumerable<TWaveform>> createWaveforms,
            Func<IEnumerable<TWaveform>, IDataItem, TDataItem> createDataItem,
            IDataItem parent)
            where TDataItem : IDataItem
        {
            var dataItems = new List<IDataItem>();
            foreach (var (headers, attributes) in CollectDataAttributeEntries(DataAttributesCollection, new List<TabularDataItemRow>()))
            {
                var waveforms = attributes.SelectMany(createWaveforms).ToList();
                if (!waveforms.Any())
                {
                    continue;
                }

                var dataItem = createDataItem(waveforms, parent);
                if (dataItem is ITraceDataItem traceDataItem)
                {
                    headers.ForEach(traceDataItem.CustomHeaders.Add);
                }

                dataItems.Add(dataItem);
            }

            return dataItems;
        }

        /// <summary>
        /// Lists the attributes of every entry of the collection and of its child collections,
        /// each with the rows naming the entry; a collection without repetitions is one entry.
        /// </summary>
        private static IEnumerable<(List<TabularDataItemRow> Headers, IEnumerable<IDriverAttribute> Attributes)> CollectDataAttributeEntries(IRepeatedAttributesCollection collection, List<TabularDataItemRow> headers)
        {
            if (collection.IndexAttribute == null)
            {
                yield return (headers, collection.CollectAttributesForCurrentIndex(false));
                yield break;
            }

            for (var index = 0; index < collection.Count; index++)
            {
                var entryHeaders = new List<TabularDataItemRow>(headers) { new TabularDataItemRow(collection.GroupName, index.ToString(CultureInfo.InvariantCulture)) };
                yield return (entryHeaders, collection.CollectLeafNodeAttributesForIndex(index));

                foreach (var childCollection in collection.GetRepeatedAttributeCollectionsForIndex(index))
                {
                    foreach (var entry in CollectDataAttributeEntries(childCollection, entryHeaders))
                    {
                        yield return entry;
                    }
                }
            }
        }

        /// <summary>
        /// Creates an index selector whose entries are named after the group, for example
        /// "Carrier 0" and "Carrier 1" for a count of 2.
        /// </summary>
        private static IEnumAttribute<int> CreateIndexAttribute(string groupName, int count, int selectedIndex)
        {
            var entries = new Dictionary<int, string>();
            for (var index = 0; index < count; index++)
            {
                entries.Add(index, groupName + " " + index.ToString(CultureInfo.InvariantCulture));
            }

            return AttributeFactory.CreateEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.SynchronizeExecution,
                new HelpSource(),
                entries,
                selectedIndex);
        }

        /// <summary>
        /// Creates the marker table of the trace: one row for each marker attached to it, giving
        /// its name and its absolute X and Y locations.
        /// </summary>
        private IEnumerable<TabularDataItem> CollectMarkerResults(IDataItem parent)
        {
            if (!SupportsMarker)
            {
                return Enumerable.Empty<TabularDataItem>();
            }

            var markerIndices = MarkerCollection.GetEnabledMarkerIndicesForMarkerTrace(AssociatedMarkerTrace).ToList();
            if (!markerIndices.Any())
            {
                return Enumerable.Empty<TabularDataItem>();
            }

            var markerTable = new TabularDataItem(Label, parent);
            markerTable.ColumnHeaderWithUnit.Add(Tuple.Create(Strings.Marker, string.Empty));
            markerTable.ColumnHeaderWithUnit.Add(Tuple.Create(Strings.MarkerXLocationColumnHeader, string.Empty));
            markerTable.ColumnHeaderWithUnit.Add(Tuple.Create(Strings.MarkerYLocationColumnHeader, string.Empty));
            foreach (var markerIndex in markerIndices)
            {
                markerTable.TabularData.Add(new TabularDataItemRow(
                    MarkerCollection.GetMarkerName(markerIndex),
                    new[]
                    {
                        MarkerCollection.GetAbsoluteXLocation(markerIndex).ToString(CultureInfo.CurrentCulture),
                        MarkerCollection.GetAbsoluteYLocation(markerIndex).ToString(CultureInfo.CurrentCulture)
                    }));
            }

            return new[] { markerTable };
        }
    }
}
