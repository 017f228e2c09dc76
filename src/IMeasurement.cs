using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents a measurement.
    /// </summary>
    public interface IMeasurement : IConfigurationExchange
    {
        /// <summary>
        /// Gets the name of the measurement.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// A shorter form of Name for places where space is tight.
        /// </summary>
        string ShortName { get; }

        /// <summary>
        /// Returns whether the measurement is enabled or not.
        /// </summary>
        bool Enabled { get; }

        /// <summary>
        /// Reports whether this measurement can run together with others as a composite
        /// acquisition.
        /// </summary>
        bool SupportsCompositeMeasurement { get; }

        /// <summary>
        /// Gets the measurement enabled attribute of this measurement.
        /// </summary>
        IDriverAttribute MeasurementEnabledAttribute { get; }

        /// <summary>
        /// Gets the measurement's settings panel.
        /// </summary>
        IMeasurementSettingsPanel SettingsPanel { get; }

        /// <summary>
        /// Gets the measurement's attributes.
        /// </summary>
        IEnumerable<IDriverAttribute> Attributes { get; }
        
        /// <summary>
        /// Gets the attribute collections of this measurement.
        /// </summary>
        IEnumerable<IRepeatedAttributesCollection> AttributeCollections { get; }
        
        /// <summary>
        /// Gets the traces of this measurement.
        /// </summary>
        IEnumerable<ITrace> Traces { get; }

        /// <summary>
        /// Gets the traces that should be visible by default when the trace is enabled by the user.
        /// </summary>
        /// <returns> The list of default visible traces. </returns>
        IEnumerable<ITrace> DefaultVisibleTraces { get; }

        /// <summary>
        /// Gets the results tables groupings of this measurement.
        /// </summary>
        IEnumerable<IResultsTablesGrouping> ResultsTablesGroupings { get; }
        /// <summary>
        /// Lists the results this measurement can produce, whether or not they are available now.
        /// </summary>
        IEnumerable<IResult> AvailableResults { get; }
        /// <summary>
        /// Gets the primary results attributes of this measurement. Primary results attributes will be displayed in a primary table
        /// which is made visible within this measurement's results tables grouping.
        /// </summary>
        IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        /// <summary>
        /// Returns both the attribute collections and the result collections, so callers do not
        /// need to join AttributeCollections with results themselves.
        /// </summary>
        IEnumerable<IRepeatedAttributesCollection> GetAllCollections();

        /// <summary>
        /// Configures driver state for attributes contained in this measurement.
        /// All attributes which must be collected from the driver session (as opposed to a source attribute)
        /// must be updated using a keyword which ensures that no reconfiguration occurs unless the value has also
        /// changed since the last acquisition; for example, PropertyID constants from ModAcc are appropriate.
        /// </summary>
        /// <param name="driverOperations"> The driver operations object with which to call configure methods.</param>
        /// <param name="deviceCapabilities"> The device capabilities object </param>
        /// <param name="collectionManager"> A manager for collections of this measurement.</param>
        /// <param name="modeAttributes"> The collection of mode attributes within this measurement.</param>
        /// <param name="changedAttributes"> The changed attributes</param>
        void CheckForConfigure(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager, IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IDriverAttribute> changedAttributes);


        /// <summary>
        /// Checks the state of the attributes of the current measurement.
        /// </summary>
        /// <param name="deviceCapabilities"> The device capabilities. </param>
        /// <param name="collectionManager"> An object that manages collections of attributes and the sets/queries of values to/from the driverOperations. </param>
        /// <param name="modeAttributes"> The modeAttributes to check the consistency of the measurement setup. </param>
        void CheckState(IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager, IEnumerable<IDriverAttribute> modeAttributes);

        /// <summary>
        /// Queries the values of attributes in driver which were set as a result of a Configure operation.,
        /// Only needs to be done for attributes which could change as a result of the Commit operation or by some user action outside of FP.
        /// </summary>
        /// <param name="driverOperations"> The driver operations object with which to call configure methods. </param>
        /// <param name="deviceCapabilities"> The device capabilities object </param>
        /// <param name="collectionManager"> An object that manages collections of attributes and the sets/queries of values to/from the driverOperations.</param>
        void Query(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// Queries the values of attributes in driver which were set as a result of a Configure operation at a lower level than usual.
        /// </summary>
        /// <param name="driverOperations"> The driver operations object with which to call configure methods.</param>
        /// <param name="deviceCapabilities"> The device capabilities object </param>
        /// <param name="collectionManager"> A manager for collections of this measurement.</param>
        void QueryUnvalidated(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// This method, along with the query in the device itself, ensures no configuration whatsoever.
        /// </summary>
        /// <param name="contextSpecificQueryAction"> An action which can be applied to an individual <see cref="IDriverAttribute"/>.</param>
        /// <param name="driverOperations"> The driver operations object with which to call configure methods.</param>
        /// <param name="collectionManager"> A manager for collections of this measurement.</param>
        void QueryAuthorship(Action<IDriverAttribute> contextSpecificQueryAction, IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// Updates results from acquisition.
        /// </summary>
        /// <param name="driverOperations"> The driver operations object with which to call configure methods.</param>
        /// <param name="deviceCapabilities"> The device capabilities object </param>
        /// <param name="modeAttributes"> The collection of mode attributes within this measurement.</param>
        /// <param name="collectionManager"> A manager for collections of this measurement.</param>
        void UpdateResults(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IEnumerable<IDriverAttribute> modeAttributes, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// Collects the set of attributes that need to be co-located on the front panel as a single control.
        /// </summary>
        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        /// <summary>
        /// Gets the collection of attributes that, when changed, cause the visibilities of other attributes to be updated.
        /// </summary>
        /// <param name="modeAttributes">The current collection of attributes, including those that are not contained within this measurement.</param>
        /// <returns>The list of attributes that cause visibility changes on value change.</returns>
        IEnumerable<IAttribute> GetAttributesCausingLayoutChange(IEnumerable<IDriverAttribute> modeAttributes);

        /// <summary>
        /// Creates the attributes of this measurement.
        /// </summary>
        /// <returns>The attributes of this measurement</returns>
        IEnumerable<IDriverAttribute> CreateAttributes();

        /// <summary>
        /// Creates the results of this measurement.
        /// </summary>
        /// <returns>The results of this measurement.</returns>
        IEnumerable<IDriverAttribute> CreateResults();

        /// <summary>
        /// Creates the attribute collections of this measurement.
        /// </summary>
        /// <param name="attributeCreationInfo">Information needed for creating attributes (such as the attribute source manager).</param>
        /// <returns>The attribute collections of this measurement.</returns>
        IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo);
        
        /// <summary>
        /// Creates the result collections of this measurement.
        /// </summary>
        /// <returns>The result collections of this measurement.</returns>
        IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        /// <summary>
        /// Creates the traces of this measurement.
        /// </summary>
        /// <param name="modeAttributes">The mode attributes of this measurement.</param>
        /// <param name="measurementResultCollections">The measurement result collections of this measurement.</param>
        /// <param name="markerCollection">The marker collection of this measurement.</param>
        /// <returns>The traces of this measurement.</returns>
        IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);

        /// <summary>
        /// Gets a collection of the attributes that override the driver default, used for the user to exchange configurations.
        /// </summary>
        IEnumerable<IAttribute> GetAttributesThatOverrideDriverDefault();

        /// <summary>
        /// Clears one or all measurement results.
        /// </summary>
        /// <param name="clearOnlyUnavailableResults">if true, <paramref name="clearOnlyUnavailableResults"/> specifies that only results marked as unavailable should be cleared.</param>
        void ClearResults(bool clearOnlyUnavailableResults);

        /// <summary>
        /// Clears one or all the UI only attributes
        /// </summary>
        /// <param name="attributeResetReason"> The reason for resetting the attributes.</param>
        void ResetUIOnlyAttributes(AttributeResetReason attributeResetReason);
    }

}
