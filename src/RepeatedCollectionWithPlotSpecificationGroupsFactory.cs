using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     A factory for creating repeated attribute collections for use with repeated collections with plot
    ///     specification groups, for plot tiers within a plot manager.
    /// </summary>
    /// <remarks>
    ///     The <see cref="RepeatedCollectionWithPlotSpecificationGroupsFactory" /> allows for creation of a one
    ///     tiered plot manager. Tiered plots require this class to be called at the top level of a plot
    ///     manager.  That is, each invocation of this factory class directly corresponds to a new plot
    ///     tier.  This is useful for doing multi-tiered plots.  For example:
    ///     <code>
    /// <![CDATA[
    ///     var attr1 = AttributeFactoryCollection.CreateScalarAttributeCollections(10); //10 repeated collections of 1 attribute each
    ///        var factory1 = RepeatedCollectionWithPlotSpecificationGroupsFactory.CreateFactory(indexFactory, defaultPlotSpecificationGroupFactory);
    ///        PlotManagerFactory.CreatePlotManager(factory1);
    /// ]]>
    ///     </code>
    ///     The output plots in a case such as this would result in 10 plots, one for each attribute:
    ///     <list type="bullet">
    ///         <item>
    ///             <description>Attribute_1 from Attr1[0]</description>
    ///         </item>
    ///         <item>
    ///             <description>Attribute_1 from Attr1[1]</description>
    ///         </item>
    ///         <item>
    ///             <description>...</description>
    ///         </item>
    ///         <item>
    ///             <description>Attribute_1 from Attr1[9]</description>
    ///         </item>
    ///     </list>
    ///     Additional tiers can be added in 2 ways.  Firstly, within the <see cref="IPlotSpecificationGroup" /> simply use
    ///     the parent constructor argument:
    ///     <code>
    ///        var defaultPlotSpecificationGroupFactory = new PlotSpecificationGroupFactory.CreatePlotSpecificationGroupDelegate((parent, index) =>
    ///             {
    ///                 return PlotSpecificationGroupFactory.CreatePlotSpecificationGroup(attr1[index], "My attribute:");
    ///             });
    /// <![CDATA[
    ///     var attr2 = AttributeFactoryCollection.CreateScalarAttributeCollections(5); //5 repeated collections of 1 attribute each
    ///        var factory1 = RepeatedCollectionWithPlotSpecificationGroupsFactory.CreateFactory(indexFactory, defaultPlotSpecificationGroupFactory);
    ///        PlotManagerFactory.CreatePlotManager(factory1);
    /// ]]>
    ///     </code>
    ///     This code would result in 50 plots total, where:
    ///     <list type="bullet">
    ///         <item>
    ///             <description>Attr2's Attribute_1[0] would appear for each of the 10 Attr1 iterations</description>
    ///         </item>
    ///         <item>
    ///             <description>...</description>
    ///         </item>
    ///         <item>
    ///             <description>Attr2's Attribute_1[4] would appear for each of the 10 Attr1 iterations</description>
    ///         </item>
    ///     </list>
    /// </remarks>
    public class RepeatedCollectionWithPlotSpecificationGroupsFactory : IRepeatedCollectionWithPlotSpecificationGroupsFactory
    {
        /// <summary>
        /// Count and index attributes are kept so that every collection created here shares the
        /// same pair.
        /// </summary>
        private readonly IDriverAttribute _countAttribute;
        private readonly IDriverAttribute _indexAttribute;
        private readonly PlotSpecificationGroupFactory.CreatePlotSpecificationGroupDelegate _createGroup;

        /// <summary>
        /// The constructor is private, so instances can only come from CreateFactory.
        /// </summary>
        private RepeatedCollectionWithPlotSpecificationGroupsFactory(IDriverAttribute countAttribute, IDriverAttribute indexAttribute, PlotSpecificationGroupFactory.CreatePlotSpecificationGroupDelegate createGroup)
        {
            _countAttribute = countAttribute;
            _indexAttribute = indexAttribute;
            _createGroup = createGroup;
        }

        /// <summary>
        ///     Creates an instance of <see cref="RepeatedCollectionWithPlotSpecificationGroupsFactory" />
        /// </summary>
        /// <param name="countAttribute">
        ///     A collection count attribute for determining the number of iterations of repeated
        ///     attributes to execute
        /// </param>
        /// <param name="indexAttribute">An index attribute for determining the index of each repeated attribute iteration</param>
        /// <param name="createGroup">
        ///     A delegate that initializes plot specification groups for each repeated attribute
        ///     iteration
        /// </param>
        /// <returns>A new <see cref="RepeatedCollectionWithPlotSpecificationGroupsFactory" /></returns>
        public static RepeatedCollectionWithPlotSpecificationGroupsFactory CreateFactory(IDriverAttribute countAttribute, IDriverAttribute indexAttribute, PlotSpecificationGroupFactory.CreatePlotSpecificationGroupDelegate createGroup)
        {
            return new RepeatedCollectionWithPlotSpecificationGroupsFactory(countAttribute, indexAttribute, createGroup);
        }

        public IRepeatedAttributesCollection CreateRepeatedCollectionWithPlotSpecificationGroups()
        {
            // A new collection is built on every call, while the count and index attributes and
            // the delegate stay the same ones; the method group adapts the plot-group delegate to
            // the instance delegate type.
            return RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(_countAttribute, _indexAttribute, _createGroup.Invoke);
        }
    }
}
