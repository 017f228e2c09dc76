using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Responsible for providing inputs to the results formatting process, specifically regarding how results are grouped, 
    /// how they're ordered, how attribute names are displayed, and table visibility configuration, and how and what results are displayed.
    /// <para>
    /// The general structure of processing results is as follows: There are a set of <see cref="IResultsTablesGrouping"/> collections associated with the
    /// enabled <see cref="IMeasurement"/>'s that specify the desired grouping of similarly-typed tables. For each of these collections, there are a set of <see cref="IResultsTablesSubgroup"/> collections that specify the 
    /// sub-sections of displayable results within that group. These sub-groups reference a collection of driver attributes representing results. These driver attributes influence this process by
    /// virtue of their <see cref="IAttribute.Value"/> and <see cref="IAttribute.Available"/> property. In most cases, they reference a collection of <see cref="ArrayAttribute{TValueType}"/> or <see cref="ScalarAttribute{TValueType}"/> objects which represent detectable scalar and 
    /// array results. Some of this information represents a configuration aspect. The <see cref="IMeasurement.PrimaryResultsAttributes"/> that specify what <see cref="IAttribute"/>'s comprise the primary results table; the <see cref="IMeasurement.ResultsTablesGroupings"/> specify what attribute identifiers
    /// comprise a specific group of attributes, and what sub-groups they should be broken into; <see cref="IMeasurement.Attributes"/> and <see cref="IMeasurement.AttributeCollections"/> determine which results are visible and are available, which effects all the other results
    /// subgroups. This inter-related, potentially dynamic group of <see cref="IAttribute"/>'s causes the hierarchical category of tables to show results in a configurable and traceable way. This interface is responsible for
    /// the readonly configuration of the tables. Using the information from this interface about attribute contents and layout, the results infrastructure manages the dynamic visibility and availability of these results.
    /// Note this interface does nothing ( the user doesn't configure what results are shown using it ). It simply provides the information that is used and statically configures how results appear. All results are implicitly detectable.
    /// There's no functionality for hiding results. The principal way that results are hidden, is to not include the attribute in one of these tables.
    /// </para>
    /// </summary>
    public interface IMeasurementResultsFormatter
    {
        /// <summary>
        /// When true, tables still show result attributes that are marked unavailable instead of
        /// dropping their rows.
        /// </summary>
        bool ShowUnAvailableAttributes { get; }

        /// <summary>
        /// Lets array results use a grid built for large row counts in place of the standard table.
        /// </summary>
        bool UsePerformantDataGridForArrayResults { get; }

        /// <summary>
        /// The group identifiers come from the keys of GetResultGroupings, and the subgroups
        /// returned are the inputs for the pair lookup below.
        /// </summary>
        IEnumerable<string> GetSubgroups(string groupIdentifier);

        /// <summary>
        /// Order is significant: table rows follow the order of these pairs, and the display name
        /// overrides the attribute's own label.
        /// </summary>
        IEnumerable<(string attributeIdentifier, string attributeDisplayName)> GetAttributeIdentifierAndDisplayNamePairsForSubGroup(string subGroupIdentifier);

        /// <summary>
        /// Maps each group identifier to its subgroup identifiers, giving the top level of the
        /// table hierarchy.
        /// </summary>
        IReadOnlyDictionary<string, IEnumerable<string>> GetResultGroupings();
    }
}
