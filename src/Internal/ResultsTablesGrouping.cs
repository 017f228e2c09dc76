/*
 * Turns one measurement's results into trees of view-model attributes for the results view. Scalar
 * and array groups are filtered to viewable attributes. Each repeated result collection becomes a
 * group with one child group per row index, and each row starts with a read-only index column.
 * When the formatter defines subgroups for a group, they are used only if each subgroup lists the
 * same number of attributes; each subgroup then becomes its own row group whose columns are
 * matched by attribute tag. If the first result collection has child repeated collections, an
 * integer enum index attribute picks one entry, and the repeated view models then come from that
 * entry's nested collections. The fields are set in the constructor and are not changed afterward.
 */
using static NationalInstruments.EnumerableHelper;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ResultsTablesGrouping : IResultsTablesGrouping
    {
        /// <summary>
        /// Every row-index view model gets this name as its ColumnGroupingName, so the index column
        /// is grouped under one heading in every table.
        /// </summary>
        private const string IndexAttributeGroupName = "Index";

        private readonly MeasurementResults _measurementResults;
        private readonly IMeasurementResultsFormatter _measurementResultsFormatter;

        public ResultsTablesGrouping(string measurementName, MeasurementResults measurementResults, string label, IMeasurementResultsFormatter measurementResultsFormatter)
        {
            // The two strings are joined with no separator, so "Meas" and "Group" give
            // "MeasGroup".
            Identifier = measurementName + label;
            _measurementResults = measurementResults;
            Label = label;
            _measurementResultsFormatter = measurementResultsFormatter;
            // The formatter's flag is read once here; a later change on the formatter does not
            // reach this grouping.
            UsePerformantDataGridForArrayResults = measurementResultsFormatter.UsePerformantDataGridForArrayResults;
        }

        /// <summary>
        /// Identifier property from IResultsGrouping
        /// </summary>
        public string Identifier { get; }

        /// <summary>
        /// Label property from IResultsGrouping
        /// </summary>
        public string Label { get; }

        public IMeasurementResults MeasurementResults => _measurementResults;

        /// <summary>
        /// Everytime the result is taken, measurement applet calls the extension to create the result grouping.
        /// In the AC Measurement case, this method is called at every measurement. 
        /// Hence, we can set this results available by default.
        /// </summary>
        public bool Available => true;
        public bool UsePerformantDataGridForArrayResults { get; }

        public IResultViewModel CreateResultViewModel(IInstrumentViewModel instrumentViewModel, IMeasurement measurement, IArrayAttribute<int> selectedIndicesArrayAttribute)
        {
            // The container view model gets this grouping itself along with the selected-indices
            // attribute.
            return new TableResultsContainerViewModel(instrumentViewModel, this, selectedIndicesArrayAttribute);
        }

        public IReadOnlyDictionary<string, IEnumerable<IGroupViewModelAttribute>> CreateScalarResultsViewModelAttributes(IInstrument instrument)
        {
            var scalarViewModelAttributes = new Dictionary<string, IEnumerable<IGroupViewModelAttribute>>();
            // Groups in which no attribute is Viewable are left out, so the result can have fewer
            // entries than ScalarResults.
            foreach (var result in _measurementResults.ScalarResults)
            {
                var group = result.Key;
                var attributes = result.Value;

                if (attributes.Any(attribute => attribute.Viewable))
                {
                    // Dictionary.Add throws if the same group key comes up twice.
                    scalarViewModelAttributes.Add(group, CreateScalarGroupViewModelAttributes(instrument, group, attributes));
                }
            }
            return scalarViewModelAttributes;
        }

        public IReadOnlyDictionary<string, IEnumerable<IArrayViewModelAttribute>> CreateArrayResultsViewModelAttributes(IInstrument instrument)
        {
            // Only groups with at least one Viewable attribute are kept. The explicit cast
            // requires each created view model to be an IArrayViewModelAttribute. ToList runs the
            // Select once, so enumerating a dictionary value later does not create new view models
            // each time.
            return _measurementResults.ArrayResults
                .Where(result => result.Value.Any(attribute => attribute.Viewable))
                .ToDictionary(
                    result => result.Key,
                    result => result.Value
                                  .Where(attribute => attribute.Viewable)
                                  .Select(attribute => (IArrayViewModelAttribute)attribute.CreateViewModelAttribute(instrument))
                                  .ToList()
                                  .OfType<IArrayViewModelAttribute>());
        }

        /// <summary>
        /// Creates the group view model attribute when the repeated results are present in measurement results
        /// </summary>
        /// <param name="instrument">The instrument</param>
        /// <param name="indexAttributes">A collection of index attributes selecting the repeated result</param>
        public IEnumerable<IGroupViewModelAttribute> CreateRepeatedResultsViewModelAttributes(IInstrument instrument, IEnumerable<IEnumAttribute<int>> indexAttributes)
        {
            var groupViewModelAttributes = new List<IGroupViewModelAttribute>();

            // Only the first index attribute and the first result collection are used. If
            // CurrentValue is 2, the output is a single-row group for entry 2 of that collection,
            // followed by one group per nested collection of entry 2.
            if (indexAttributes.Any())
            {
                var resultCollection = _measurementResults.ResultCollections.First();

                groupViewModelAttributes.Add(
                    CreateScalarResultViewModelAttributes(
                        instrument,
                        resultCollection,
                        indexAttributes.First().CurrentValue));

                var nestedResultCollections = resultCollection.GetRepeatedAttributeCollectionsForIndex(indexAttributes.First().CurrentValue);
                groupViewModelAttributes.AddRange(
                    CreateRepeatedResultsViewModelAttributes(
                        instrument,
                        nestedResultCollections));
            }
            else
            {
                // With no index attributes, every top-level collection is rendered as its own
                // group, and a null ResultCollections is treated as empty.
                groupViewModelAttributes.AddRange(
                    CreateRepeatedResultsViewModelAttributes(
                        instrument,
                        _measurementResults.ResultCollections ?? Enumerable.Empty<IRepeatedAttributesCollection>()));
            }

            return groupViewModelAttributes;
        }

        private IEnumerable<IGroupViewModelAttribute> CreateRepeatedResultsViewModelAttributes(IInstrument instrument, IEnumerable<IRepeatedAttributesCollection> repeatedAttributeCollections)
        {
            var groupViewModelAttributes = new List<IGroupViewModelAttribute>();

            // Nested collections go through the same per-collection builder as top-level ones, so
            // each collection becomes its own group with row children.
            foreach (var resultCollection in repeatedAttributeCollections)
            {
                // Each iteration of the result collection must be grouped as its own AttributeGroup
                groupViewModelAttributes.Add(CreateRepeatedResultViewModelAttributes(instrument, resultCollection));
            }

            return groupViewModelAttributes;
        }

        public IEnumerable<IEnumAttribute<int>> CreateIndexAttributes()
        {
            // An index attribute is made only when the first collection exists and has child
            // repeated collections. In every other case the sequence is empty, which sends
            // CreateRepeatedResultsViewModelAttributes down its flat path.
            if (_measurementResults.ResultCollections is null || !_measurementResults.ResultCollections.Any() || !_measurementResults.ResultCollections.First().HasChildRepeatedCollections)
            {
                return Enumerable.Empty<IEnumAttribute<int>>();
            }

            var resultCollection = _measurementResults.ResultCollections.First();
            // At most one index attribute is built, from the first collection's GroupName and
            // Count, and it starts at index 0.
            return CreateIndexAttribute(resultCollection.GroupName, resultCollection.Count).ToEnumerable();
        }

        public IEnumerable<IEnumAttribute<int>> UpdateIndexAttributes(IEnumerable<int> selectedIndices)
        {
            if (_measurementResults.ResultCollections is null || !_measurementResults.ResultCollections.Any() || !_measurementResults.ResultCollections.First().HasChildRepeatedCollections)
            {
                return Enumerable.Empty<IEnumAttribute<int>>();
            }

            var resultCollection = _measurementResults.ResultCollections.First();
            // This rebuilds the same attribute, selecting the first of selectedIndices. An empty
            // selection gives FirstOrDefault's 0, so the first entry is selected.
            return CreateIndexAttribute(resultCollection.GroupName, resultCollection.Count, selectedIndices.FirstOrDefault()).ToEnumerable();
        }

        public void Clear()
        {
            // we do not hold state 
        }

        /// <summary>
        /// This method collects the IAttribute that are part of the scalar, array and repeated
        /// results. This attribute are used to determine if the results are available.
        /// </summary>
        public IEnumerable<IAttribute> CollectAttributesDeterminingResultsAvailabilty()
        {
            // Every scalar and array attribute is collected, viewable or not, along with each
            // collection's synchronized attributes.
            List<IAttribute> attributes = new List<IAttribute>();
            attributes.AddRange(_measurementResults.ScalarResults.SelectMany(x => x.Value));
            attributes.AddRange(_measurementResults.ArrayResults.SelectMany(x => x.Value));
            if (_measurementResults.ResultCollections != null)
            {
                foreach (var result in _measurementResults.ResultCollections)
                {
                    attributes.AddRange(result.CollectSynchronizedAttributes());
                }
            }
            return attributes;
        }

        /// <summary>
        /// This labels each entry as group name, a space, then its index. For "Carrier" with count
        /// 3 the labels are {0:"Carrier 0", 1:"Carrier 1", 2:"Carrier 2"}; a count of 0 gives an
        /// empty dictionary. selectedIndex is passed on without being checked against count.
        /// </summary>
        private IEnumAttribute<int> CreateIndexAttribute(string groupName, int count, int selectedIndex = 0)
        {
            var indexLabels = new Dictionary<int, string>();
            for (int i = 0; i < count; i++)
            {
                indexLabels.Add(i, groupName + " " + i.ToString());
            }

            return AttributeFactory.CreateEnumAttribute(
              AttributeAccessBehavior.MonitorModeReadOnly,
              UpdateBehavior.SynchronizeExecution,
              new HelpSource(),
              indexLabels,
              selectedIndex);
        }

        private IGroupViewModelAttribute CreateRepeatedResultViewModelAttributes(IInstrument instrument, IRepeatedAttributesCollection resultCollection)
        {
            // The outer group is named after the collection. Each row index then adds a child
            // group named by the index, one child per subgroup when subgroups are used.
            var groupViewModelAttribute = CreateGroupViewModelAttribute(resultCollection.GroupName);
            var indexGroupViewModelAttributes = new List<IGroupViewModelAttribute>();

            // Subgroups are looked up once per collection, so every row of the collection uses the
            // same column layout.
            var subGroups = _measurementResultsFormatter.GetSubgroups(resultCollection.GroupName);
            for (int i = 0; i < resultCollection.Count; i++)
            {
                if (!subGroups.Any()) // no subgroups exist
                {
                    // if display of unavailable results is disabled "tableRowViewModelAttributes" will be empty
                    var tableRowViewModelAttributes = resultCollection.CreateTableRowViewModelAttributes(instrument, i, _measurementResultsFormatter.ShowUnAvailableAttributes);
                    // Rows with no attributes to show are skipped, so row group names can have
                    // gaps, such as "0" and "2" with no "1".
                    if (tableRowViewModelAttributes.Any())
                    {
                        // for row "0" : group-index@measurement/group/sub-group(0)
                        var rowViewModelAttributes = CreateGroupViewModelAttribute(i.ToString());
                        var viewModelAttributes = new List<IViewModelAttribute>();

                        // put the group index for each table row
                        // for row "0" : group.index attribute
                        var rowGroupIndexViewModelAttribute = CreateRepeatedGroupIndexViewModelAttribute(i, instrument);
                        // The index attribute is added before the row's data attributes, so it
                        // shows as the first column.
                        viewModelAttributes.Add(rowGroupIndexViewModelAttribute);

                        viewModelAttributes.AddRange(tableRowViewModelAttributes);
                        rowViewModelAttributes.Children = viewModelAttributes;

                        indexGroupViewModelAttributes.Add(rowViewModelAttributes);
                    }
                }
                else if (ValidateSubGroups(subGroups, resultCollection.GroupName))
                {
                    foreach (var subGroup in subGroups)
                    {
                        // get the identifier and display name for all attributes of the given subgroup
                        var attributeTagAndDisplayNamePairs = _measurementResultsFormatter.GetAttributeIdentifierAndDisplayNamePairsForSubGroup(subGroup);

                        // if display of unavailable results is disabled "tableRowViewModelAttributes" will be empty
                        var tableRowViewModelAttributes = resultCollection.CreateTableRowViewModelAttributes(instrument, i, _measurementResultsFormatter.ShowUnAvailableAttributes);
                        if (tableRowViewModelAttributes.Any())
                        {
                            // Each subgroup gives a separate row group that is also named by the
                            // row index, so a row with two subgroups adds two groups both named by
                            // that index.
                            var rowAttributeGroup = CreateSubgroupViewModelAttributes(instrument, resultCollection.GroupName, subGroups, subGroup, i, attributeTagAndDisplayNamePairs, tableRowViewModelAttributes);

                            // Add the row group only if there are some results (subgroup) to be displayed.
                            if (rowAttributeGroup.Children.Any())
                            {
                                indexGroupViewModelAttributes.Add(rowAttributeGroup);
                            }
                        }
                    }
                }
            }
            groupViewModelAttribute.Children = indexGroupViewModelAttributes;
            return groupViewModelAttribute;
        }

        /// <summary>
        /// The scalar view models are created once, before the subgroup loop, and the same
        /// instances are handed to every subgroup.
        /// </summary>
        private IEnumerable<IGroupViewModelAttribute> CreateScalarGroupViewModelAttributes(IInstrument instrument, string groupName, IEnumerable<IDriverAttribute> attributes)
        {
            var scalarGroupViewModelAttributes = new List<IGroupViewModelAttribute>();
            var subGroups = _measurementResultsFormatter.GetSubgroups(groupName);

            // set up the scalar result attributes
            var scalarViewModelAttributes = attributes.Where(attribute => attribute.Viewable)
                .Select(attribute => attribute.CreateViewModelAttribute(instrument)).ToList();
            // With no subgroups, all viewable attributes go into a single group named after the
            // group.
            if (!subGroups.Any()) // no subgroups exist
            {
                var scalarGroupAttribute = CreateGroupViewModelAttribute(groupName);
                scalarGroupAttribute.Children = scalarViewModelAttributes;
                scalarGroupViewModelAttributes.Add(scalarGroupAttribute);
            }
            else if (ValidateSubGroups(subGroups, groupName))
            {
                foreach (var subGroup in subGroups)
                {
                    // get the identifier and display name for all attributes of the given subgroup
                    var attributeTagAndDisplayNamePairs = _measurementResultsFormatter.GetAttributeIdentifierAndDisplayNamePairsForSubGroup(subGroup);

                    if (scalarViewModelAttributes.Any())
                    {
                        // A rowIndex of -1 marks a scalar table. CreateSubgroupViewModelAttributes
                        // then adds no index column, and the group is named "-1".
                        var scalarAttributeGroup = CreateSubgroupViewModelAttributes(instrument, groupName, subGroups, subGroup, -1, attributeTagAndDisplayNamePairs, scalarViewModelAttributes);

                        // Add the group only if there are some results (subgroup) to be displayed.
                        if (scalarAttributeGroup.Children.Any())
                        {
                            scalarGroupViewModelAttributes.Add(scalarAttributeGroup);
                        }
                    }
                }
            }
            return scalarGroupViewModelAttributes;
        }

        private IGroupViewModelAttribute CreateScalarResultViewModelAttributes(IInstrument instrument, IRepeatedAttributesCollection resultCollection, int index)
        {
            var groupViewModelAttribute = CreateGroupViewModelAttribute(resultCollection.GroupName);
            var indexGroupViewModelAttributes = new List<IGroupViewModelAttribute>();

            // An empty collection or an index at or beyond Count gives a group with no rows.
            // Passing false hides unavailable attributes no matter what the formatter's setting
            // is.
            if (resultCollection.Count > 0 && index < resultCollection.Count)
            {
                var rowViewModelAttributes = CreateGroupViewModelAttribute(index.ToString());
                rowViewModelAttributes.Children = resultCollection.CreateTableRowViewModelAttributes(instrument, index, false);
                indexGroupViewModelAttributes.Add(rowViewModelAttributes);
            }

            groupViewModelAttribute.Children = indexGroupViewModelAttributes;
            return groupViewModelAttribute;
        }

        /// <summary>
        /// Attribute counts per subgroup of [3, 3, 2] give false, and [3, 3, 3] give true. Both
        /// callers check that subgroups exist before calling this.
        /// </summary>
        private bool ValidateSubGroups(IEnumerable<string> subGroups, string groupName)
        {
            // ensure all subgroups has same number of attributes to be displayed
            var subGroupAttributeCountList = subGroups.Select(x => _measurementResultsFormatter.GetAttributeIdentifierAndDisplayNamePairsForSubGroup(x).Count()).ToList();
            if (subGroupAttributeCountList.Any(o => o != subGroupAttributeCountList.First()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For each identifier pair, in the formatter's order, this takes the first row child whose
        /// first model attribute is an IDriverAttribute with a matching Tag. Identifiers with no
        /// match are dropped. The children are the optional index, then the subgroup enum, then the
        /// matched data; when nothing matches, the children are empty and callers skip the group.
        /// </summary>
        private IGroupViewModelAttribute CreateSubgroupViewModelAttributes(IInstrument instrument,
            string groupName,
            IEnumerable<string> subGroups,
            string subGroup,
            int rowIndex,
            IEnumerable<(string Identifier, string DisplayName)> attributeTagAndDisplayPairs,
            IEnumerable<IViewModelAttribute> rowViewModelChildren)
        {
            var rowViewModelAttributes = CreateGroupViewModelAttribute(rowIndex.ToString()); // group.index 
            List<IViewModelAttribute> viewModelAttributes; // group.index
            var dataViewModelAttributes = new List<IViewModelAttribute>();

            // put the atrributes of given subgroup in the respective column of the table
            // for each subgroup - column, for each measurement - row
            // keep looking for the attributes of this row-index that belongs to the given subgroup
            foreach (var attributeTagAndDisplayPair in attributeTagAndDisplayPairs)
            {
                // The Where is lazy, so Any and First below each run the filter again over
                // rowViewModelChildren.
                var matchingViewModelAttributes = rowViewModelChildren.Where(x => x.GetModelAttributes().Any()
                       && (x.GetModelAttributes().First() is IDriverAttribute)
                       && (x.GetModelAttributes().First() as IDriverAttribute).Tag.Equals(attributeTagAndDisplayPair.Identifier));

                if (matchingViewModelAttributes.Any())
                {
                    // for all the found attributes belonging to this row and subgroup-column update their display name.
                    var rowAttribute = matchingViewModelAttributes.First();
                    // This changes the matched view model itself. In the scalar path those
                    // instances are shared across subgroups, so a tag matched by more than one
                    // subgroup keeps the display name set last.
                    rowAttribute.ColumnGroupingName = attributeTagAndDisplayPair.DisplayName;
                    dataViewModelAttributes.Add(rowAttribute);
                }
            }

            viewModelAttributes = new List<IViewModelAttribute>();

            if (dataViewModelAttributes.Any())
            {
                // Only row tables (rowIndex of 0 or more) get the index column.
                if (rowIndex >= 0)
                {
                    // for row "0" : group-index@measurement/group/sub-group(0)/index
                    var indexAttributeViewModel = CreateRepeatedGroupIndexViewModelAttribute(rowIndex, instrument);
                    viewModelAttributes.Add(indexAttributeViewModel);  // for rows the row-index should be the first element 
                }

                // group.index
                var subGroupAttributeViewModel = CreateSubGroupViewModelAttribute(groupName, subGroups, subGroup, instrument);
                viewModelAttributes.Add(subGroupAttributeViewModel);

                viewModelAttributes.AddRange(dataViewModelAttributes);
            }

            rowViewModelAttributes.Children = viewModelAttributes;
            return rowViewModelAttributes;
        }

        private IViewModelAttribute CreateSubGroupViewModelAttribute(string groupName, IEnumerable<string> subGroups, string currentSubGroup, IInstrument instrument, IGroupViewModelAttribute parent = null)
        {
            // measurement/group/sub-group
            var subGroupAttributeViewModel = CreateSubGroupAttribute(subGroups, currentSubGroup).CreateViewModelAttribute(instrument, parent);
            // The subgroup column is grouped under the group's name, and its value shows which
            // subgroup this row group is for.
            subGroupAttributeViewModel.ColumnGroupingName = groupName;

            return subGroupAttributeViewModel;
        }

        private IEnumAttribute<string> CreateSubGroupAttribute(IEnumerable<string> subGroups, string currentSubGroup)
        {
            // measurement/group/sub-group
            var subGroupEnumValues = new Dictionary<string, string>();
            // Each subgroup name maps to itself. A repeated subgroup name makes Dictionary.Add
            // throw. ElementAt inside the loop enumerates subGroups again on each step.
            for (var i = 0; i < subGroups.Count(); i++)
            {
                subGroupEnumValues.Add(subGroups.ElementAt(i), subGroups.ElementAt(i));
            }

            // The enum is read-only and not synchronized, and it starts at the current subgroup,
            // so it only labels the row.
            return AttributeFactory.CreateEnumAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.DoNotSynchronize,
                new HelpSource(),
                subGroupEnumValues,
                currentSubGroup);
        }

        private IViewModelAttribute CreateRepeatedGroupIndexViewModelAttribute(int index, IInstrument instrument, IGroupViewModelAttribute parent = null)
        {
            // for row "0" : group.index@measurement/group/sub-group(0)
            var rowGroupIndexViewModelAttribute = CreateRepeatedGroupIndexAttribute(index).CreateViewModelAttribute(instrument, parent);
            rowGroupIndexViewModelAttribute.ColumnGroupingName = IndexAttributeGroupName;

            return rowGroupIndexViewModelAttribute;
        }

        private IIntegerAttribute CreateRepeatedGroupIndexAttribute(int index)
        {
            // group.index
            return AttributeFactory.CreateIntegerCoercibleAttribute(
               AttributeAccessBehavior.AlwaysReadOnly,
               UpdateBehavior.DoNotSynchronize,
               new HelpSource(),
               UnitsFactory.CreateIntegerUnits(Units.None),
               0, int.MaxValue, index);
        }

        private static IGroupViewModelAttribute CreateGroupViewModelAttribute(string group)
        {
            // Group view models are made without a parent, and both flags are false; the callers
            // set Children afterward.
            return ViewModelAttributeFactory.CreateGroupViewModelAttribute(group, false, false, parent: null);
        }
    }
}
