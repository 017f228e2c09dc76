using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Defines state and behavior for a trace result.
    /// </summary>
    public interface ITrace : IResult, IConfigurationExchange
    {
        /// <summary>
        /// Indicates whether a trace supports markers or not.
        /// </summary>
        bool SupportsMarker { get; }

        /// <summary>
        /// Attribute containing the index values associated for each marker or peak search.
        /// </summary>
        IEnumAttribute<int> MarkerIndexAttribute { get; }

        /// <summary>
        /// Collection of markers.
        /// </summary>
        IMarkerCollection MarkerCollection { get; }

        /// <summary>
        /// Markers may be attahced to a trace (association). Return the Identifier of the attached Trace.
        /// </summary>
        long AssociatedMarkerTrace { get; }

        /// <summary>
        /// Name only used for configurationexchange serialization.
        /// </summary>
        string NameForConfigurationExchange { get; }

        /// <summary>
        /// Graph configuration settings.
        /// </summary>
        IGraphConfiguration GraphConfiguration { get; }

        /// <summary>
        /// Indicates whether the trace supports peak searching or not.
        /// </summary>
        bool SupportsPeakSearchOperations { get; }

        /// <summary>
        /// Indicates whether the trace supports data capture or not.
        /// </summary>
        bool SupportsDataCapture { get; }

        /// <summary>
        /// Indicates whether the trace supports multiple plots selection or not.
        /// </summary>
        bool SupportsMultiplePlotsSelection { get; }

        /// <summary>
        /// Data attributes used for plot legends.
        /// </summary>
        IEnumerable<string> PlotLegendLabels { get; }

        /// <summary>
        /// Applicable plots associated with current traces.
        /// </summary>
        IEnumerable<IPlotSpecification> ViewablePlotSpecifications { get; }

        /// <summary>
        /// Applicable attributes associated with current traces.
        /// </summary>
        IEnumerable<IDriverAttribute> VisiblePlotDataAttributes { get; }

        /// <summary>
        /// Takes the same arguments as IPlotManager.UpdateResults.
        /// </summary>
        void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);
        IEnumerable<IRepeatedAttributesCollection> GetAllCollections();

        /// <summary>
        /// Call this whenever attribute states change, so that the viewable plots are worked out
        /// again.
        /// </summary>
        void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities);

        /// <summary>
        /// Creates the trace view model.
        /// Two trace view models can be created only when the trace supports multiple plots selection.
        /// </summary>
        /// <param name="instrumentViewModel">Instrument.</param>
        ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel);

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
        /// Creates the trace marker index items.
        /// </summary>
        /// <param name="instrument">Instrument.</param>
        IViewModelAttribute CreateTraceMarkerIndexViewModel(IInstrument instrument);

        /// <summary>
        /// Safely sets all UIOnly attributes values returning them back to their default.
        /// </summary>
        void ResetUIOnlyAttributes(AttributeResetReason attributeResetReason);

        /// <summary>
        /// Queries the driver for the current values of this trace's attributes.
        /// </summary>
        void Query(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);
    }
}
