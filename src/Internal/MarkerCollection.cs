/*
 * Wraps a repeated attribute collection of per-marker driver attributes and adds marker-specific
 * lookups, position math and naming on top of it. Per-marker attributes are fetched from the base
 * collection by column tag and marker index. The x and y location columns are cached instead, and
 * refreshed whenever a group is added or removed. The query paths that refresh values end in
 * OnQueryComplete, which rebuilds the markers-available array from each x location's viewability
 * and rewrites every marker's name. Delta markers hold coordinates relative to a reference marker,
 * so absolute positions and names follow the reference chain once CheckMarkerConfigurationValidity
 * has rejected cycles and out-of-range references.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.DataSocketsSupport;
using NationalInstruments.FeatureToggles;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using NationalInstruments.InstrumentFramework.Specifications;
using NationalInstruments.SCPI;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// This is a helper class for handling marker attribute collections. It provides helper
    /// methods for querying subsets from the marker collection. It has to be internal since
    /// it takes a create instance function as a parameter.
    /// </summary>
    internal sealed class MarkerCollection : RepeatedAttributesCollection, IMarkerCollection
    {
        [IgnoreEquivalenceTest]
        private readonly string _peakSearchAttributeTag;
        [IgnoreEquivalenceTest]
        private readonly string _typeAttributeTag;
        /// <summary>
        /// Cached x location column with one attribute per marker in group order. It is not
        /// readonly because ResizeLocationAttributes replaces it after every group add or remove.
        /// </summary>
        [IgnoreEquivalenceTest]
        private IEnumerable<IDriverAttribute> _xLocationAttributes;
        [IgnoreEquivalenceTest]
        private IEnumerable<IDriverAttribute> _yLocationAttributes;
        /// <summary>
        /// Holds one flag per marker, true where that marker's x location is viewable. It is sized
        /// from the count attribute at construction and rewritten by
        /// UpdateMarkersAvailableAttribute.
        /// </summary>
        [IgnoreEquivalenceTest]
        private readonly IArrayAttribute<bool> _markersAvailableAttribute;
        [IgnoreEquivalenceTest]
        private readonly string _traceAttributeTag;
        [IgnoreEquivalenceTest]
        private readonly string _referenceMarkerAttributeTag;
        [IgnoreEquivalenceTest]
        private readonly string _fixedReferenceDeltaAttributeTag;
        /// <summary>
        /// The peak threshold and excursion settings are single attributes shared by all markers,
        /// not repeated columns. For that reason each query and check override also runs them
        /// through PerformActionOnMarkerSettingsAttributes.
        /// </summary>
        [IgnoreEquivalenceTest]
        private readonly IDriverAttribute _peakThresholdEnabledAttribute;
        [IgnoreEquivalenceTest]
        private readonly IDriverAttribute _peakThresholdAttribute;
        [IgnoreEquivalenceTest]
        private readonly IDriverAttribute _peakExcursionEnabledAttribute;
        [IgnoreEquivalenceTest]
        private readonly IDriverAttribute _peakExcursionAttribute;
        /// <summary>
        /// Holds the x and y location tags and is passed to the base queries as the exclusion list.
        /// Those columns are queried on their own by QueryResults.
        /// </summary>
        [IgnoreEquivalenceTest]
        private readonly IEnumerable<string> _attributeTagsToExcludeFromQuery;
        /// <summary>
        /// One string attribute per marker holding its display name. ResizeMarkerNameAttributesList
        /// keeps its length equal to Count, and its values are rewritten after each refreshing
        /// query.
        /// </summary>
        [IgnoreEquivalenceTest]
        private readonly List<IStringAttribute> _markerNameAttributesList;
        [IgnoreEquivalenceTest]
        private readonly string _xLocationAttributeTag;
        [IgnoreEquivalenceTest]
        private readonly string _yLocationAttributeTag;
        /// <summary>
        /// Maps MarkerType values to the long values held by the type attribute and back;
        /// GetTypeAtIndex uses it to read a marker's type.
        /// </summary>
        [IgnoreEquivalenceTest]
        private readonly IDriverValueConverter<MarkerType, long> _markerTypeDriverValueConverter = DriverValueConverterFactory.Create<MarkerType, long>( new Dictionary<MarkerType, long>
        {
            {MarkerType.Off, 0},
            {MarkerType.Normal, 1},
            {MarkerType.Delta, 3},
            {MarkerType.Fixed, 4}
        });

        /// <summary>
        /// Passes null as the base's last argument and stores the tags and shared attributes. It
        /// then builds the name list and caches the location columns before creating the
        /// availability array, whose length comes from the count attribute's value at this point.
        /// </summary>
        public MarkerCollection(IDriverAttribute countAttribute, IDriverAttribute indexAttribute, RepeatedAttributesCollectionFactory.CreateInstanceDelegate createInstance,
            string peakSearchAttributeTag, string typeAttributeTag, string xLocationAttributeTag, string yLocationAttributeTag, string traceAttributeTag, string referenceMarkerAttributeTag, string fixedReferenceDeltaAttributeTag, IDriverAttribute peakThresholdEnabledAttribute, IDriverAttribute peakThresholdAttribute,
            IDriverAttribute peakExcursionEnabledAttribute, IDriverAttribute peakExcursionAttribute) :
            base(countAttribute, indexAttribute, createInstance, null)
        {
            _peakSearchAttributeTag = peakSearchAttributeTag;
            _typeAttributeTag = typeAttributeTag;
            _xLocationAttributeTag = xLocationAttributeTag;
            _yLocationAttributeTag = yLocationAttributeTag;
            _traceAttributeTag = traceAttributeTag;
            _referenceMarkerAttributeTag = referenceMarkerAttributeTag;
            _fixedReferenceDeltaAttributeTag = fixedReferenceDeltaAttributeTag;
            _peakThresholdEnabledAttribute = peakThresholdEnabledAttribute;
            _peakThresholdAttribute = peakThresholdAttribute;
            _peakExcursionEnabledAttribute = peakExcursionEnabledAttribute;
            _peakExcursionAttribute = peakExcursionAttribute;
            _attributeTagsToExcludeFromQuery = new List<string>
            {
                _xLocationAttributeTag,
                _yLocationAttributeTag
            };

            // The list must exist before ResizeMarkerNameAttributesList runs, because that method
            // reads the list's current count to decide how many entries to add.
            _markerNameAttributesList = new List<IStringAttribute>();
            ResizeMarkerNameAttributesList();
            ResizeLocationAttributes();
            _markersAvailableAttribute = CreateMarkersAvailableAttribute();
        }

        #region Properties

        public IArrayAttribute<bool> MarkersAvailableAttribute
        {
            get
            {
                return _markersAvailableAttribute;
            }
        }

        public IDriverAttribute PeakThresholdEnabledAttribute
        {
            get
            {
                return _peakThresholdEnabledAttribute;
            }
        }

        public IDriverAttribute PeakThresholdAttribute
        {
            get
            {
                return _peakThresholdAttribute;
            }
        }

        public IDriverAttribute PeakExcursionEnabledAttribute
        {
            get
            {
                return _peakExcursionEnabledAttribute;
            }
        }

        public IDriverAttribute PeakExcursionAttribute
        {
            get
            {
                return _peakExcursionAttribute;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Looks up the attribute in the peak search column at the given marker index through the
        /// base collection, then casts it. The other tag-based getters below work the same way with
        /// their own tags.
        /// </summary>
        public IEnumAttribute<MarkerPeakSearch> GetPeakSearchAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return (IEnumAttribute<MarkerPeakSearch>)GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(_peakSearchAttributeTag, activeMarkerIndex);
        }

        public IEnumAttribute<long> GetTypeAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return (IEnumAttribute<long>)GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(_typeAttributeTag, activeMarkerIndex);
        }

        /// <summary>
        /// Reads from the cached column rather than through the base lookup; an index past the
        /// column's length makes ElementAt throw.
        /// </summary>
        public IDoubleAttribute GetXLocationAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return (IDoubleAttribute)_xLocationAttributes.ElementAt(activeMarkerIndex);
        }

        public IDoubleAttribute GetYLocationAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return (IDoubleAttribute)_yLocationAttributes.ElementAt(activeMarkerIndex);
        }

        public IEnumAttribute<long> GetTraceAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return (IEnumAttribute<long>)GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(_traceAttributeTag, activeMarkerIndex);
        }

        public IEnumAttribute<long> GetReferenceMarkerAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return (IEnumAttribute<long>)GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(_referenceMarkerAttributeTag, activeMarkerIndex);
        }

        public IBooleanAttribute GetFixedReferenceDeltaAttributeForCurrentIndex(int activeMarkerIndex)
        {
            return (IBooleanAttribute)GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(_fixedReferenceDeltaAttributeTag, activeMarkerIndex);
        }

        /// <summary>
        /// Normal and fixed markers return their stored value. A delta marker adds its stored
        /// offset to its reference marker's absolute position, recursing along the chain. For
        /// example, marker 0 Normal at 100 and marker 1 Delta referencing 0 with offset 5 gives 105
        /// for marker 1. Invalid chains and Off markers yield NaN.
        /// </summary>
        public double GetAbsoluteXLocation(int markerIndex)
        {
            // Validation runs first so the recursion below cannot loop on a cycle of delta
            // references or follow a reference outside the collection.
            if (!CheckMarkerConfigurationValidity(markerIndex))
            {
                return double.NaN;
            }

            MarkerType type = GetTypeAtIndex(markerIndex);
            double currentValue = GetXLocationAtIndex(markerIndex);

            if (type == MarkerType.Normal || type == MarkerType.Fixed)
            {
                return currentValue;
            }
            else if (type == MarkerType.Delta)
            {
                int referenceMarkerValue = GetReferenceMarkerAtIndex(markerIndex);
                return GetAbsoluteXLocation(referenceMarkerValue) + currentValue;
            }

            return double.NaN;
        }

        /// <summary>
        /// Mirrors GetAbsoluteXLocation on the y axis, summing delta offsets along the reference
        /// chain.
        /// </summary>
        public double GetAbsoluteYLocation(int markerIndex)
        {
            if (!CheckMarkerConfigurationValidity(markerIndex))
            {
                return double.NaN;
            }

            MarkerType type = GetTypeAtIndex(markerIndex);
            double yValue = GetYLocationAtIndex(markerIndex);

            if (type == MarkerType.Normal || type == MarkerType.Fixed)
            {
                return yValue;
            }
            else if (type == MarkerType.Delta)
            {
                int referenceMarkerValue = GetReferenceMarkerAtIndex(markerIndex);
                return GetAbsoluteYLocation(referenceMarkerValue) + yValue;
            }

            return double.NaN;
        }

        /// <summary>
        /// Turns an absolute cursor position into the value to store for a marker. The value is
        /// unchanged for normal, fixed, off or invalid markers, and made relative to the reference
        /// for delta markers. With the reference at 100 and the cursor at 120, a delta marker
        /// stores 20, which GetAbsoluteXLocation turns back into 120.
        /// </summary>
        public double GetXLocationToConfigure(int markerIndex, double cursorValue)
        {
            if (!CheckMarkerConfigurationValidity(markerIndex))
            {
                return cursorValue;
            }

            MarkerType type = GetTypeAtIndex(markerIndex);

            if (type == MarkerType.Normal || type == MarkerType.Fixed)
            {
                return cursorValue;
            }
            else if (type == MarkerType.Delta)
            {
                int referenceMarkerValue = GetReferenceMarkerAtIndex(markerIndex);
                double referenceMarkerLocation = GetAbsoluteXLocation(referenceMarkerValue);
                return cursorValue - referenceMarkerLocation;
            }

            return cursorValue;
        }

        /// <summary>
        /// Returns the cursor value unchanged for every marker type, delta included, unlike the x
        /// counterpart.
        /// </summary>
        public double GetYLocationToConfigure(int markerIndex, double cursorValue)
        {
            return cursorValue;
        }

        /// <summary>
        /// Picks a marker for a trace in three steps. It takes the first marker on that trace whose
        /// type is not Off, otherwise the first Off marker anywhere, otherwise 0. For example, with
        /// markers 0 and 1 on trace 2 and marker 0 Off, a request for trace 2 returns 1.
        /// </summary>
        public int GetDefaultMarkerIndexForMarkerTrace(long associatedMarkerTrace)
        {
            List<IDriverAttribute> markerType = GetRepeatedAttributeGroupColumnForCurrentTag(_typeAttributeTag);
            List<IDriverAttribute> markerTrace = GetRepeatedAttributeGroupColumnForCurrentTag(_traceAttributeTag);

            // Return the first marker which traces to the associatedMarkerTrace
            for (int i = 0; i < markerTrace.Count; i++)
            {
                // Index i is used in both columns, so the type and trace columns are expected to
                // have the same length and marker order.
                if ((((IEnumAttribute<long>)markerTrace[i]).CurrentValue == associatedMarkerTrace) && (((IEnumAttribute<long>)markerType[i]).CurrentValue != (long)MarkerType.Off))
                {
                    return i;
                }
            }

            // If none of the markers in associatedMarkerTrace are enabled then we want to enable the first marker that is off.
            for (int j = 0; j < markerType.Count; j++)
            {
                if (((IEnumAttribute<long>)markerType[j]).CurrentValue == (long)MarkerType.Off)
                {
                    return j;
                }
            }

            // If this was a full marker trace (all markers on) and we tried to disable a marker then go back to marker 0.
            return 0;
        }

        /// <summary>
        /// Refreshes only the locations whose attribute is viewable, then rebuilds availability and
        /// names. It does nothing while a resize is pending, since the cached columns and name list
        /// may not match the groups yet.
        /// </summary>
        public void QueryResults(IDriverOperations driverOperations)
        {
            if (ResizePending)
            {
                return;
            }

            // All markers that are off will return NaN. We only query XLocation and YLocation because they are automatically updated in the device.
            // These attributes must be updated along with the MarkersAvailableAttribute and marker names.
            foreach (IDriverAttribute xLocationAttribute in _xLocationAttributes)
            {
                if (xLocationAttribute.Viewable)
                {
                    xLocationAttribute.Query(driverOperations);
                }
            }

            foreach (IDriverAttribute yLocationAttribute in _yLocationAttributes)
            {
                if (yLocationAttribute.Viewable)
                {
                    yLocationAttribute.Query(driverOperations);
                }
            }

            OnQueryComplete();
        }

        /// <summary>
        /// Runs the base query with the location columns excluded, then queries the shared marker
        /// settings, and only then calls OnQueryComplete. That way availability and names are
        /// derived from freshly read type and reference values.
        /// </summary>
        public override void Query(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, IRepeatedAttributeSourceManager collectionManager)
        {
            base.Query(driverOperations,
                queryAvailableAttributesOnly,
                _attributeTagsToExcludeFromQuery,
                collectionManager);

            // Query the marker settings attributes since they are not part of the repeated attribute groups.
            PerformActionOnMarkerSettingsAttributes((attribute) => attribute.Query(driverOperations));

            OnQueryComplete();
        }

        /// <summary>
        /// Same sequence as Query, using the unvalidated query on both the groups and the shared
        /// settings.
        /// </summary>
        public override void QueryUnvalidated(IDriverOperations driverOperations, bool queryAvailableAttributesOnly, IRepeatedAttributeSourceManager collectionManager)
        {
            base.QueryUnvalidated(driverOperations,
                queryAvailableAttributesOnly,
                _attributeTagsToExcludeFromQuery,
                collectionManager);

            // Query the marker settings attributes since they are not part of the repeated attribute groups.
            PerformActionOnMarkerSettingsAttributes((attribute) => attribute.QueryUnvalidated(driverOperations));

            OnQueryComplete();
        }

        /// <summary>
        /// Unlike the other query overrides, this one does not call OnQueryComplete, so
        /// availability and names keep their previous values.
        /// </summary>
        public override void QueryAuthorship(Action<IDriverAttribute> contextSpecificQueryAction, IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
        {
            base.QueryAuthorship(contextSpecificQueryAction, driverOperations, collectionManager);

            // Query the marker settings attributes since they are not part of the repeated attribute groups.
            PerformActionOnMarkerSettingsAttributes((attribute) => attribute.QueryAuthorship(driverOperations));
        }

        /// <summary>
        /// Checks the shared marker settings before the repeated groups; CheckForConfigure below
        /// uses the same order.
        /// </summary>
        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities)
        {
            // Check the state of the marker settings attributes since they are not part of the repeated attribute groups.
            PerformActionOnMarkerSettingsAttributes((attribute) => attribute.CheckState(attributes, deviceCapabilities));

            base.CheckState(attributes, collectionManager, deviceCapabilities);
        }

        public override void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IEnumerable<IDriverAttribute> changedAttributes, IDeviceCapabilities deviceCapabilities, IDriverOperations driverOperations)
        {
            // Check the state of the marker settings attributes since they are not part of the repeated attribute groups.
            PerformActionOnMarkerSettingsAttributes((attribute) => attribute.CheckForConfigure(attributes, changedAttributes, deviceCapabilities, driverOperations));

            base.CheckForConfigure(attributes, collectionManager, changedAttributes, deviceCapabilities, driverOperations);
        }

        /// <summary>
        /// Collects the attributes this collection owns outside the repeated groups: the
        /// availability array, the four shared settings and every name attribute. Whatever the base
        /// collection reports is appended after them.
        /// </summary>
        public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var list = new List<IAttribute> { _markersAvailableAttribute, _peakThresholdEnabledAttribute, _peakThresholdAttribute, _peakExcursionEnabledAttribute, _peakExcursionAttribute };
            list.AddRange(_markerNameAttributesList);
            list.AddRange(base.CollectSynchronizedAttributes());

            return list;
        }

        #region marker table UI
        /// <summary>
        /// Builds one table row for each marker flagged in the availability array, with trace,
        /// name, type, x and y columns in that order. The x column takes text input. The y column
        /// is editable only when the fixed marker feature toggle is on and read-only otherwise.
        /// </summary>
        public IEnumerable<ITableRowViewModel> CreateMarkerTableRowViewModels(IInstrument instrument)
        {
            List<ITableRowViewModel> tableRowViewModels = new List<ITableRowViewModel>();
            int index = 0;
            foreach (var markerIsActive in _markersAvailableAttribute.CurrentValue)
            {
                // The index still advances for skipped markers so it keeps matching the marker
                // number used for the column lookups and the name list.
                if (!markerIsActive)
                {
                    index++;
                    continue;
                }

                List < IViewModelAttribute > tableRowViewModelAttributes = new List<IViewModelAttribute>();

                IDriverAttribute traceAttribute = GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(_traceAttributeTag, index);
                tableRowViewModelAttributes.Add(((IEnumAttribute<long>)traceAttribute).CreateReadOnlyEnumViewModelAttribute(instrument, null, Strings.MarkerTraceColumnHeader));
                tableRowViewModelAttributes.Add(_markerNameAttributesList[index].CreateReadOnlyStringViewModelAttribute(instrument, null, Strings.Marker, StringControlType.Name));

                IDriverAttribute typeAttribute = GetRepeatedAttributeForCurrentColumnTagAtCurrentIndex(_typeAttributeTag, index);
                tableRowViewModelAttributes.Add(((IEnumAttribute<long>)typeAttribute).CreateReadOnlyEnumViewModelAttribute(instrument, null, Strings.MarkerTypeColumnHeader));

                IDriverAttribute xLocationAttribute = _xLocationAttributes.ElementAt(index);
                tableRowViewModelAttributes.Add(((IDoubleAttribute)xLocationAttribute).CreateDoubleViewModelAttribute(instrument, null, Strings.MarkerXLocationColumnHeader, NumericTextBoxInteractionModes.TextInput));

                IDriverAttribute yLocationAttribute = _yLocationAttributes.ElementAt(index);

                if (IFRFSigAnFeatureToggles.IsFixedMarkerEnabled)
                {
                    tableRowViewModelAttributes.Add(((IDoubleAttribute)yLocationAttribute).CreateDoubleViewModelAttribute(instrument, null, Strings.MarkerYLocationColumnHeader, NumericTextBoxInteractionModes.TextInput));
                }
                else
                {
                    tableRowViewModelAttributes.Add(((IDoubleAttribute)yLocationAttribute).CreateReadOnlyDoubleViewModelAttribute(instrument, null, Strings.MarkerYLocationColumnHeader));
                }

                var tableRowViewModel = new TableRowViewModel(tableRowViewModelAttributes);
                tableRowViewModels.Add(tableRowViewModel);
                index++;
            }

            return tableRowViewModels;
        }

        /// <summary>
        /// Gets all enabled marker indices associated to the current marker trace.
        /// This could be 0 to 6 markers enabled; the list will be empty if the marker trace is off.
        /// </summary>
        public IEnumerable<int> GetEnabledMarkerIndicesForMarkerTrace(long associatedMarkerTrace)
        {
            // Walks the cached x location column in marker order. It keeps each index whose x
            // location is viewable and whose trace attribute equals the requested trace.
            int i = 0;
            List<int> retVal = new List<int>();

            foreach (var markerXLocationAttribute in _xLocationAttributes)
            {
                var markerTraceAttribute = GetTraceAttributeForCurrentIndex(i);

                if (markerXLocationAttribute.Viewable && markerTraceAttribute.CurrentValue == associatedMarkerTrace)
                {
                    retVal.Add(i);
                }
                i++;
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// Normal markers get the bare index and fixed markers the index followed by F. Every other
        /// type, Off included, gets the index, an indicator character and the reference index. For
        /// example, marker 2 of type Delta referencing marker 0 yields 2, the indicator, then 0. An
        /// invalid configuration yields an empty string.
        /// </summary>
        public string GetMarkerName(int activeIndex)
        {
            if (!CheckMarkerConfigurationValidity(activeIndex))
            {
                return string.Empty;
            }

            MarkerType type = GetTypeAtIndex(activeIndex);

            if (type == MarkerType.Normal)
            {
                return activeIndex.ToString();
            }
            else if (type == MarkerType.Fixed)
            {
                return activeIndex.ToString() + "F";
            }
            else
            {
                int referenceMarkerValue = GetReferenceMarkerAtIndex(activeIndex);
                // The indicator is the single character whose code point is the hexadecimal number
                // written in the string.
                var deltaIndicator = char.ConvertFromUtf32(int.Parse("0394", NumberStyles.HexNumber)).ToString();
                return activeIndex.ToString() + deltaIndicator + referenceMarkerValue.ToString();
            }
        }

        /// <summary>
        /// Maps each index from 0 to the count value minus one to the localized marker label, a
        /// space and the index. A count of 3 gives entries for 0, 1 and 2; a count of zero gives an
        /// empty dictionary.
        /// </summary>
        public IDictionary<int, string> GetIndexAttributeEnumValuePairs()
        {
            Dictionary<int, string> retVal = new Dictionary<int, string>();

            int numMarkers = (int)((IIntegerAttribute)CountAttribute).CurrentValue;

            for (int i = 0; i < numMarkers; i++)
            {
                retVal.Add(i, Strings.Marker + " " + i.ToString());
            }

            return retVal;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// After the base adds the group, the cached location columns and the name list are
        /// refreshed so per-marker lookups cover the new marker.
        /// </summary>
        public override void AddGroup(IRepeatedAttributeGroup repeatedAttributeGroup)
        {
            base.AddGroup(repeatedAttributeGroup);

            // The tag fields are null until the constructor body assigns them, so a call made
            // before that point leaves the cache and names untouched.
            if (_xLocationAttributeTag == null || _yLocationAttributeTag == null)
            {
                return;
            }

            ResizeLocationAttributes();
            ResizeMarkerNameAttributesList();
        }

        /// <summary>
        /// Refreshes the same state as AddGroup after the base removes the group, which trims the
        /// name list to the new Count.
        /// </summary>
        public override void RemoveGroup(IRepeatedAttributeGroup repeatedAttributeGroup)
        {
            base.RemoveGroup(repeatedAttributeGroup);

            if (_xLocationAttributeTag == null || _yLocationAttributeTag == null)
            {
                return;
            }

            ResizeLocationAttributes();
            ResizeMarkerNameAttributesList();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the availability flags from each cached x location's Viewable state. The array
        /// is assigned only when some flag differs, so an unchanged state leaves the attribute
        /// untouched. The array length comes from the count attribute, so the x column must not
        /// hold more attributes than that value.
        /// </summary>
        public void UpdateMarkersAvailableAttribute()
        {
            if (ResizePending)
            {
                return;
            }

            int i = 0;
            bool[] markerStates = new bool[((IIntegerAttribute)CountAttribute).CurrentValue];
            foreach (var markerXLocationAttribute in _xLocationAttributes)
            {
                markerStates[i] = markerXLocationAttribute.Viewable;
                i++;
            }

            if (!markerStates.SequenceEqual(_markersAvailableAttribute.CurrentValue))
            {
                _markersAvailableAttribute.CurrentValue = markerStates;
            }
        }

        /// <summary>
        /// Starts with every flag false, one per marker counted when the collection is constructed.
        /// </summary>
        private IArrayAttribute<bool> CreateMarkersAvailableAttribute()
        {
            return AttributeFactory.CreateArrayAttribute<bool>(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.CustomUpdate, new HelpSource(), new bool[((IIntegerAttribute)CountAttribute).CurrentValue]);
        }

        private double GetXLocationAtIndex(int markerIndex)
        {
            return this.GetXLocationAttributeForCurrentIndex(markerIndex).CurrentValue;
        }

        private double GetYLocationAtIndex(int markerIndex)
        {
            return GetYLocationAttributeForCurrentIndex(markerIndex).CurrentValue;
        }

        private int GetReferenceMarkerAtIndex(int markerIndex)
        {
            return (int)this.GetReferenceMarkerAttributeForCurrentIndex(markerIndex).CurrentValue;
        }

        /// <summary>
        /// Reads the raw long value of the type attribute and converts it through the marker type
        /// converter.
        /// </summary>
        private MarkerType GetTypeAtIndex(int markerIndex)
        {
            long value = GetTypeAttributeForCurrentIndex(markerIndex).CurrentValue;
            return _markerTypeDriverValueConverter.ConvertValueFromDriver(value);
        }

        /// <summary>
        /// A new name attribute starts with the given index as text until
        /// UpdateMarkerNamesAttribute overwrites it.
        /// </summary>
        private IStringAttribute CreateMarkerNameAttribute(int activeIndex)
        {
            return AttributeFactory.CreateStringAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Either, new HelpSource(), activeIndex.ToString());
        }

        /// <summary>
        /// Sets each name attribute from GetMarkerName, using its position in the list as the
        /// marker index.
        /// </summary>
        private void UpdateMarkerNamesAttribute()
        {
            if (ResizePending)
            {
                return;
            }

            int index = 0;

            foreach (var markerNameAttribute in _markerNameAttributesList)
            {
                markerNameAttribute.CurrentValue = GetMarkerName(index);
                index++;
            }
        }

        /// <summary>
        /// Brings the name list to Count entries by appending at the end or removing the excess
        /// from the end, so surviving entries keep their positions. For example, going from 4 to 6
        /// markers appends two entries, and going from 6 to 4 removes entries 4 and 5.
        /// </summary>
        private void ResizeMarkerNameAttributesList()
        {
            var numAttributes = Count;
            var currentAttributeCount = _markerNameAttributesList.Count;

            if (numAttributes > currentAttributeCount)
            {
                for (int i = 0; i < numAttributes - currentAttributeCount; i++)
                {
                    this._markerNameAttributesList.Add(CreateMarkerNameAttribute(i));
                }
            }
            else if (numAttributes < currentAttributeCount)
            {
                _markerNameAttributesList.RemoveRange(numAttributes, currentAttributeCount - numAttributes);
            }
        }

        /// <summary>
        /// Seeds the visited list with the starting marker so a delta chain that leads back to it
        /// is caught.
        /// </summary>
        private bool CheckMarkerConfigurationValidity(int markerIndex)
        {
            List<int> parentMarkerIndexes = new List<int> { markerIndex };
            return CheckMarkerConfigurationValidityRecursive(markerIndex, parentMarkerIndexes);
        }

        /// <summary>
        /// Follows delta references from marker to marker. It fails on index -1, on a reference
        /// already visited, or on one at or beyond Count, and any non-delta marker ends the chain
        /// as valid. For example, marker 0 Delta referencing 1 and marker 1 Delta referencing 0
        /// fails when 0 comes up a second time.
        /// </summary>
        private bool CheckMarkerConfigurationValidityRecursive(int markerIndex, List<int> parentMarkerIndexes)
        {
            if (markerIndex == -1)
            {
                return false;
            }

            MarkerType type = GetTypeAtIndex(markerIndex);
            if (type == MarkerType.Delta)
            {
                int referenceMarkerValue = GetReferenceMarkerAtIndex(markerIndex);

                if (parentMarkerIndexes.Contains(referenceMarkerValue) || referenceMarkerValue >= Count)
                {
                    return false;
                }

                parentMarkerIndexes.Add(referenceMarkerValue);
                return CheckMarkerConfigurationValidityRecursive(referenceMarkerValue, parentMarkerIndexes);
            }
            return true;
        }

        /// <summary>
        /// Fetches fresh x and y location columns from the base collection; otherwise the cached
        /// sequences would still describe the groups as they were before an add or remove.
        /// </summary>
        private void ResizeLocationAttributes()
        {
            _xLocationAttributes = GetRepeatedAttributeGroupColumnForCurrentTag(_xLocationAttributeTag);
            _yLocationAttributes = GetRepeatedAttributeGroupColumnForCurrentTag(_yLocationAttributeTag);
        }

        /// <summary>
        /// Applies one action to the four shared peak settings in a fixed order: excursion,
        /// excursion enabled, threshold, threshold enabled.
        /// </summary>
        private void PerformActionOnMarkerSettingsAttributes(Action<IDriverAttribute> contextSpecificAction)
        {
            contextSpecificAction(_peakExcursionAttribute);
            contextSpecificAction(_peakExcursionEnabledAttribute);
            contextSpecificAction(_peakThresholdAttribute);
            contextSpecificAction(_peakThresholdEnabledAttribute);
        }

        /// <summary>
        /// Availability is rebuilt before names, and both steps return early while a resize is
        /// pending.
        /// </summary>
        private void OnQueryComplete()
        {
            UpdateMarkersAvailableAttribute();
            UpdateMarkerNamesAttribute();
        }
        #endregion
    }
}
