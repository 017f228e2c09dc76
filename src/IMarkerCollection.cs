using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents a standard set of markers that can be used by a measurement. If you have a non-standard set of markers that you need to be configured, provide your own implementation of this interface.
    /// </summary>
    /// <remarks>
    /// <see cref="RepeatedAttributesCollection"/> implementations will often use this interface to create their own set of markers.
    /// </remarks>
    public interface IMarkerCollection : IRepeatedAttributesCollection
    {
        /// <summary>
        /// Exposes the attribute representing if the markers are available (and therefore should be committed).
        /// </summary>
        IArrayAttribute<bool> MarkersAvailableAttribute { get; }

        /// <summary>
        /// Represents the peak threshold enable attribute.
        /// </summary>
        IDriverAttribute PeakThresholdEnabledAttribute { get;}

        /// <summary>
        /// Represents the peak threshold attribute.
        /// </summary>
        IDriverAttribute PeakThresholdAttribute { get; }

        /// <summary>
        /// Represents the peak excursion enable attribute.
        /// </summary>
        IDriverAttribute PeakExcursionEnabledAttribute { get; }

        /// <summary>
        /// Represents the peak excursion attribute.
        /// </summary>
        IDriverAttribute PeakExcursionAttribute { get; }

        /// <summary>
        /// Gets the peak search attribute for the current index.
        /// </summary>
        /// <param name="activeMarkerIndex"> The current index.</param>
        /// <returns> The peak search attribute for the current index.</returns>
        IEnumAttribute<MarkerPeakSearch> GetPeakSearchAttributeForCurrentIndex(int activeMarkerIndex);

        /// <summary>
        /// Gets the marker type attribute for the current index.
        /// </summary>
        /// <param name="activeMarkerIndex"> The current index.</param>
        /// <returns> The marker type attribute for the current index.</returns>
        IEnumAttribute<long> GetTypeAttributeForCurrentIndex(int activeMarkerIndex);

        /// <summary>
        /// Gets the X location for current index.
        /// </summary>
        /// <param name="activeMarkerIndex"> The current index.</param>
        /// <returns> The X location for the current index.</returns>
        IDoubleAttribute GetXLocationAttributeForCurrentIndex(int activeMarkerIndex);

        /// <summary>
        /// Gets the Y location attribute for the current index.
        /// </summary>
        /// <param name="activeMarkerIndex"> The current index.</param>
        /// <returns> The Y location attribute for the current index.</returns>
        IDoubleAttribute GetYLocationAttributeForCurrentIndex(int activeMarkerIndex);

        /// <summary>
        /// Queries marker results.
        /// </summary>
        /// <param name="driverOperations">Driver Operations to query results with.</param>
        void QueryResults(IDriverOperations driverOperations);

        /// <summary>
        /// Creates the marker table row view models.
        /// </summary>
        /// <param name="instrument">Instrument that owns this object.</param>
        /// <returns>The marker table row view models.</returns>
        IEnumerable<ITableRowViewModel> CreateMarkerTableRowViewModels(IInstrument instrument);

        /// <summary>
        /// Gets the trace attribute for the current index.
        /// </summary>
        /// <param name="activeMarkerIndex"> The current index.</param>
        /// <returns> The trace attribute for the current index.</returns>
        IEnumAttribute<long> GetTraceAttributeForCurrentIndex(int activeMarkerIndex);

        /// <summary>
        /// Gets the list of marker indices whose <see cref="ITrace.Id"/> is equal to the provided trace identifier.
        /// </summary>
        /// <param name="associatedMarkerTrace">The <see cref="ITrace.Id"/> of list of the potential markers ids.</param>
        /// <returns>The list of marker indices whose associated trace is equal to the provided trace identifier.</returns>
        IEnumerable<int> GetEnabledMarkerIndicesForMarkerTrace(long associatedMarkerTrace);

        /// <summary>
        /// Gets the marker index to enable by default for the provided <see cref="ITrace.Id"/>.
        /// </summary>
        /// <param name="associatedMarkerTrace">The <see cref="ITrace.Id"/> of list of the potential markers ids.</param>
        /// <returns>The marker index to enable by default for the provided trace.</returns>
        int GetDefaultMarkerIndexForMarkerTrace(long associatedMarkerTrace);

        /// <summary>
        /// Gets the reference marker attribute for the current marker index.
        /// </summary>
        /// <param name="activeMarkerIndex">The current index.</param>
        /// <returns>The <see cref="IEnumAttribute{MarkerAssociatedTrace}"/> corresponding to the associated trace reference marker at the specified index.</returns>
        IEnumAttribute<long> GetReferenceMarkerAttributeForCurrentIndex(int activeMarkerIndex);

        /// <summary>
        /// Gets the fixed reference delta attribute for the current marker index.
        /// </summary>
        /// <param name="activeMarkerIndex">The current index.</param>
        /// <returns>The <see cref="IBooleanAttribute"/> corresponding to the fixed reference delta attribute at the specified index.</returns>
        IBooleanAttribute GetFixedReferenceDeltaAttributeForCurrentIndex(int activeMarkerIndex);

        /// <summary>
        /// Gets the absolute x location of a point marker.
        /// </summary>
        /// <param name="markerIndex">The marker index whose absolute x location is requested.</param>
        /// <returns>The absolute x location in Hz.</returns>
        double GetAbsoluteXLocation(int markerIndex);

        /// <summary>
        /// Gets the absolute y location of a point marker.
        /// </summary>
        /// <param name="markerIndex">The marker index whose absolute y location is requested.</param>
        /// <returns>The absolute y location in dBm.</returns>
        double GetAbsoluteYLocation(int markerIndex);

        /// <summary>
        /// Gets the absolute x location to configure of a point marker.
        /// </summary>
        /// <param name="markerIndex">The marker index corresponding to the marker being configured.</param>
        /// <param name="cursorValue">The cursor value from which the value needs to be evaluated from.</param>
        /// <returns>The absolute x location to configure in Hz.</returns>
        double GetXLocationToConfigure(int markerIndex, double cursorValue);

        /// <summary>
        /// Gets the absolute y location to configure of a point marker.
        /// </summary>
        /// <param name="markerIndex">The marker index corresponding to the marker being configured.</param>
        /// <param name="cursorValue">The cursor value from which the value needs to be evaluated from.</param>
        /// <returns>The absolute y location to configure in dBm.</returns>
        double GetYLocationToConfigure(int markerIndex, double cursorValue);

        /// <summary>
        /// Gets the marker name for the current index.
        /// </summary>
        /// <param name="activeIndex"> The current index.</param>
        string GetMarkerName(int activeIndex);

        /// <summary>
        /// Gets the marker indices with marker names in a dictionary.
        /// </summary>
        IDictionary<int, string> GetIndexAttributeEnumValuePairs();

        /// <summary>
        /// Updates the markers Available Attribute prior to Configure.
        /// </summary>
        void UpdateMarkersAvailableAttribute();
    }
}
