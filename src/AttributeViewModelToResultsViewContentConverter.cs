namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    using NationalInstruments.InstrumentFramework.Controls;
    using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    /// <summary>
    /// Converts attribute view models to UI content.
    /// </summary>
    public static class AttributeViewModelToResultsViewContentConverter
    {
        /// <summary>
        /// Loaded once per type and shared by every panel built here; the "Gray10" lookup in the
        /// standard container depends on this dictionary holding a Color under that key, otherwise
        /// the cast throws.
        /// </summary>
        static readonly ResourceDictionary _rFSigAnResourceDictionary = RFSigAnResources.GetReference();

        /// <summary>
        /// Creates a <see cref="Panel" /> that holds other UI content in a
        /// <see cref="Grid" /> with a single row that fills the available space.
        /// </summary>
        /// <returns>A grid panel with a single star-sized row to hold other UI content.</returns>
        public static Panel CreatePerformantArrayResultsViewPanelContainer()
        {
            var resultsViewPanel = new Grid();
            // A single star-sized row lets a virtualizing grid get a bounded height; inside an
            // auto or stacked container it would measure to its full content and lose
            // virtualization.
            resultsViewPanel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            return resultsViewPanel;
        }

        /// <summary>
        /// Creates a <see cref="Panel" /> that holds other UI content and uses
        /// a <see cref="StackPanel" /> to stack other UI content in a vertical
        /// orientation.
        /// </summary>
        /// <returns>A panel that uses a <see cref="StackPanel" /> to vertically stack other UI content.</returns>
        public static Panel CreateStandardResultsViewPanelContainer()
        {
            var stackPanel = new StackPanel();
            // Makes this stack a shared size scope so columns with the same SharedSizeGroup in
            // separately added tables line up with each other.
            Grid.SetIsSharedSizeScope(stackPanel, true);
            stackPanel.CanVerticallyScroll = true;
            // The brush is frozen, so it can be shared and cannot be changed later; build a new
            // brush to change the background.
            stackPanel.Background = FreezableUtility.CreateFrozenSolidColorBrush((System.Windows.Media.Color)_rFSigAnResourceDictionary["Gray10"]);
            return stackPanel;
        }

        /// <summary>
        /// Adds a <see cref="FrameworkElement" /> object to be used
        /// as the visual root of a scrolling area that displays results.
        /// </summary>
        /// <param name="resultsViewPanel">The results view panel of UI elements.</param>
        /// <returns>A <see cref="FrameworkElement" /> that acts as the root of the scrolling area that displays results.</returns>
        public static FrameworkElement AddScrollViewer(Panel resultsViewPanel)
        {
            var resultsViewScrollViewer = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = resultsViewPanel };
            // Handles the wheel at the preview stage so this viewer scrolls before nested
            // controls, such as data grids, can take the event.
            resultsViewScrollViewer.PreviewMouseWheel += (sender, eventArgs) =>
            {
                ScrollViewer scrollViewer = (ScrollViewer)sender;

                // Delta is positive when the wheel rolls away from the user, so subtracting it
                // scrolls up. One notch of 120 moves the offset by 120 units, not by the default
                // three lines.
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - eventArgs.Delta);
                // Marking the event handled stops the matching bubbling MouseWheel from scrolling
                // an inner or outer viewer a second time.
                eventArgs.Handled = true; // prevent routed events
            };
            return resultsViewScrollViewer;
        }

        /// <summary>
        /// Populates scalar results in the result view grid based on the provided groups and child attributes.
        /// </summary>
        /// <param name="scalarResultsGroups">Result attributes that represent the scalar results.</param>
        /// <param name="resultsViewPanel">The visual tree to hold the content structure.</param>
        /// <param name="resultOptionItemViewModel">Options to control result visuals in the UI.
        /// Can be <see langword="null"/> if isResultOptionItemViewModelPopulated is <see langword="true"/></param>
        /// <param name="isResultOptionItemViewModelPopulated">
        /// Indicates whether the <see cref="IResultOptionItemViewModel"/> reference has
        /// already been populated with information. This is useful when this method is
        /// called multiple times.
        /// </param>
        public static void PopulateScalarResultsTableContent(IReadOnlyDictionary<string, IEnumerable<IGroupViewModelAttribute>> scalarResultsGroups,
            Panel resultsViewPanel, IResultOptionItemViewModel resultOptionItemViewModel, bool isResultOptionItemViewModelPopulated)
        {
            //For each provided group, group results and create visual tree content
            foreach (KeyValuePair<string, IEnumerable<IGroupViewModelAttribute>> item in scalarResultsGroups)
            {
                IEnumerable<IGroupViewModelAttribute> result = item.Value;
                string groupName = item.Key;
                // Only populate data if the group contains results visible to the user.
                if (result.Any())
                {
                    IEnumerable<ResultsTableRowData> resultsRows = CreateRowsFromGroupViewModelAttributes(result);
                    // On repeated calls the option view model is already filled, so adding
                    // children again would duplicate them; when this flag is true the option model
                    // may be null.
                    if (!isResultOptionItemViewModelPopulated)
                    {
                        ResultOptionItemViewModelHelper.AddChildren(result, resultOptionItemViewModel, groupName);
                    }

                    ResultsTableContentPopulator.Populate(resultsRows, resultsViewPanel, groupName);
                }
            }
        }

        /// <summary>
        /// Populates repeated results in the result view grid based on the
        /// provided groups and child attributes.
        /// </summary>
        /// <param name="groupViewModelAttributes">
        /// Result attributes that represent the repeated results.
        /// Each <see cref="IGroupViewModelAttribute"/> contains the rows that will be added to the results grid.
        /// <see cref="IGroupViewModelAttribute.Children"/> contains the attributes in the row.
        /// </param>
        /// <param name="resultsViewPanel">The visual tree to hold the content structure.</param>
        /// <param name="resultOptionItemViewModel">Options to control result visuals in the UI.
        /// Can be <see langword="null"/> if isResultOptionItemViewModelPopulated is <see langword="true"/></param>
        /// <param name="isResultOptionItemViewModelPopulated">
        /// Indicates whether the <see cref="IResultOptionItemViewModel"/> reference has
        /// already been populated with information. This is useful when this method is
        /// called multiple times.
        /// </param>
        public static void PopulateRepeatedResultsTableContent(IEnumerable<IGroupViewModelAttribute> groupViewModelAttributes,
            Panel resultsViewPanel, IResultOptionItemViewModel resultOptionItemViewModel, bool isResultOptionItemViewModelPopulated)
        {
            // Each top-level group becomes one table; its children are the rows, and each child's
            // own children are the cells.
            foreach (IGroupViewModelAttribute groupViewModelAttribute in groupViewModelAttributes)
            {
                //Make sure the attributes are a group and at least one is viewable
                if (groupViewModelAttribute != null && groupViewModelAttribute.Children.Any())
                {
                    // The "as" cast yields null if Children is not a sequence of groups, and the
                    // row builder would then throw on enumeration.
                    var resultsRows = CreateRowsFromGroupViewModelAttributes(groupViewModelAttribute.Children as IEnumerable<IGroupViewModelAttribute>);

                    // Only populate data if the group contains results visible to the user and the rows contain attributes visible to the user.
                    if (resultsRows.Any() && resultsRows.First().RowAttributes.Any())
                    {
                        // Repeated tables are titled by ColumnGroupingName rather than by a
                        // dictionary key.
                        string groupName = groupViewModelAttribute.ColumnGroupingName;
                        IEnumerable<IGroupViewModelAttribute> groups = groupViewModelAttribute.Children as IEnumerable<IGroupViewModelAttribute>;
                        if (!isResultOptionItemViewModelPopulated)
                        {
                            ResultOptionItemViewModelHelper.AddChildren(groups, resultOptionItemViewModel, groupName);
                        }

                        ResultsTableContentPopulator.Populate(resultsRows, resultsViewPanel, groupName);
                    }
                }
            }
        }

        /// <summary>
        /// Populates array results in the result view grid based on the provided groups and child attributes.
        /// </summary>
        /// <param name="arrayResultsGroups">Result attributes that represent the array results.</param>
        /// <param name="resultsViewPanel">The visual tree to hold the content structure.</param>
        /// <param name="resultOptionItemViewModel">Options to control result visuals in the UI.
        /// Can be <see langword="null"/> if isResultOptionItemViewModelPopulated is <see langword="true"/></param>
        /// <param name="additionalActionLists">Additional action lists to hook up to the data grids in this result.</param>
        /// <param name="usePerformantDataGrid">Whether to use a data grid that supports virtualization or one that does not.</param>
        /// <param name="isResultOptionItemViewModelPopulated">
        /// Indicates whether the <see cref="IResultOptionItemViewModel"/> reference has
        /// already been populated with information. This is useful when this method is
        /// called multiple times.
        /// </param>
        public static void PopulateArrayResultsTableContent(IReadOnlyDictionary<string, IEnumerable<IArrayViewModelAttribute>> arrayResultsGroups,
            Panel resultsViewPanel, IResultOptionItemViewModel resultOptionItemViewModel, ICollection<IViewModelAttributeActionList> additionalActionLists, bool usePerformantDataGrid,
            bool isResultOptionItemViewModelPopulated)
        {
            //For each provided group, group results and create visual tree content
            foreach (KeyValuePair<string, IEnumerable<IArrayViewModelAttribute>> item in arrayResultsGroups)
            {
                IEnumerable<IArrayViewModelAttribute> result = item.Value;
                string groupName = item.Key;
                // Only populate data if the group contains results visible to the user.
                if (result.Any())
                {
                    // Same rule as for scalars: add option children only on the first population,
                    // otherwise they are duplicated.
                    if (!isResultOptionItemViewModelPopulated)
                    {
                        ResultOptionItemViewModelHelper.AddChildren(result, resultOptionItemViewModel, groupName);
                    }

                    // Array groups are passed on as attributes, not rows, because the populator
                    // builds data grids and attaches the extra action lists to them.
                    ResultsTableContentPopulator.Populate(result, resultsViewPanel, groupName, additionalActionLists, usePerformantDataGrid);
                }
            }
        }

        private static ResultsTableRowData CreateResultsTableRowData(IEnumerable<IViewModelAttribute> attributeList)
        {
            return new ResultsTableRowData(attributeList.Select(attribute => new ResultsTableViewModelAttribute(attribute)));
        }

        /// <summary>
        /// Returns a materialized list, so callers can call Any and First without building the rows
        /// again.
        /// </summary>
        private static IEnumerable<ResultsTableRowData> CreateRowsFromGroupViewModelAttributes(IEnumerable<IGroupViewModelAttribute> groupViewModelAttributeList)
        {
            List<ResultsTableRowData> rowList = new List<ResultsTableRowData>();
            foreach (IGroupViewModelAttribute groupViewModelAttribute in groupViewModelAttributeList)
            {
                // Each row holds the display wrappers for one group's children in order; a group
                // with no children still produces an empty row.
                ResultsTableRowData rowData = new ResultsTableRowData();
                rowData.AddRange(CreateResultsTableRowData(groupViewModelAttribute.Children).RowAttributes);
                rowList.Add(rowData);
            }

            return rowList;
        }
    }
}
