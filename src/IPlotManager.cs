using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Manages a collection of plots of the special form:
    /// each plot corresponds to a driver channel.
    /// The type of channel handled is IDriverAttribute and child types.
    /// </summary>
    public interface IPlotManager
    {
        /// <summary>
        /// Indicates true when any plot is viewable.
        /// </summary>
        bool AnyDataAttributeViewable { get; }

        /// <summary>
        /// Returns an ordered sequence of the plot specifications.
        /// </summary>
        IEnumerable<IPlotSpecification> PlotSpecifications { get; }

        /// <summary>
        /// A collection of data attributes.
        /// </summary>
        IRepeatedAttributesCollection DataAttributesCollection { get; }

        /// <summary>
        /// Updates the state of all plots by checking the states of the relevant items.
        /// Should be called whenever the attribute states change.
        /// </summary>
        /// <param name="attributes">The collection to check from.</param>
        /// <param name="collectionManager">The associated attribute collection manager.</param>
        /// <param name="deviceCapabilities">The device capabilities.</param>
        void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities);

        /// <summary>
        /// Queries all plot specifications.
        /// </summary>
        /// <param name="driverOperations">Used to query the driver.</param>
        /// <param name="collectionManager">The associated attribute collection manager.</param>
        void Query(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// Updates all trace results.
        /// </summary>
        /// <param name="driverOperations">Used to update the driver.</param>
        /// <param name="collectionManager">The associated attribute collection manager.</param>
        void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);

        /// <summary>
        /// Returns an ordered sequence of the attributes the fetched traces are synchronized against.
        /// </summary>
        /// <returns>The attributes the fetched traces are synchronized against.</returns>
        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        /// <summary>
        /// Returns an ordered sequence of the attributes that determine trace availability.
        /// </summary>
        /// <returns>The attributes that determine trace availability.</returns>
        IEnumerable<IDriverAttribute> GetAttributesDeterminingTraceAvailability();

        /// <summary>
        /// Returns all Collections associated.
        /// </summary>
        /// <returns>All Collections associated.</returns>
        IEnumerable<IRepeatedAttributesCollection> GetAllCollections();

        /// <summary>
        /// Clears out the plots and all associated information.
        /// </summary>
        void Clear();

        /// <summary>
        /// Safely sets all UIOnly attributes values returning them back to the original device profile default.
        /// </summary>
        void ResetUIOnlyAttributes();
    }
}
