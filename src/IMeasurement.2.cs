using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Enumerates measurement status.
    /// </summary>
    public enum MeasurementStatus
    {
        /// <summary>
        /// The status values are declared in the order a measurement moves through them, from Idle
        /// through InProgress to Completed.
        /// </summary>
        Idle,
        InProgress,
        Completed,
    }

    /// <summary>
    /// A collection of results tables.
    /// </summary>
    public interface IMeasurementResults : IReadOnlyDictionary<string, IResultsTablesGrouping>
    {
    }

    /// <summary>
    /// Measurement class, OMIRFSigAn.
    /// </summary>
    public interface IMeasurement
    {
        /// <summary>
        /// Display label of the measurement. The plot label strategy, the plot specifications, the
        /// results and the trace view models each expose a label of their own as well.
        /// </summary>
        string Label { get; }

        IAttributeFactory AttributeFactory { get; }
        IFloatConverter FloatConverter { get; }

        /// <summary>
        /// All possible plots supported by this instrument.
        /// </summary>
        IReadOnlyList<IPlotManager> PlotManagers { get; }

        /// <summary>
        /// Collection of all possible results supported by this instrument.
        /// </summary>
        IMeasurementResults MeasurementResults { get; }

        /// <summary>
        /// Meta Data Attribute Collection.
        /// </summary>
        IRepeatedAttributesCollection MetaDataAttributeCollection { get; }

        /// <summary>
        /// All attributes used for traces.
        /// </summary>
        IEnumerable<IDriverAttribute> TraceAttributes { get; }

        /// <summary>
        /// All attribute collections used for traces.
        /// </summary>
        IEnumerable<IRepeatedAttributesCollection> TraceAttributeCollections { get; }

        /// <summary>
        /// Validates the results of file import.
        /// </summary>
        /// <param name="results">Results.</param>
        /// <returns>Whether results should be retained.</returns>
        bool ValidateImportResults(IEnumerable<IResult> results);

        /// <summary>
        /// Cleans up the objects.
        /// </summary>
        void CleanupObjects();

        /// <summary>
        /// These members mirror those on IPlotManager, so a measurement can hand each call on to
        /// every entry in PlotManagers.
        /// </summary>
        void CheckState(IEnumerable<IDriverAttribute> attributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities);
        void Query(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);
        /// <summary>
        /// This takes the same driver operations and collection manager arguments as Query, and is
        /// the step that refreshes the trace results.
        /// </summary>
        void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);
        /// <summary>
        /// Returns the attributes the fetched traces are synchronized against, gathered across the
        /// measurement.
        /// </summary>
        IEnumerable<IAttribute> CollectSynchronizedAttributes();
        /// <summary>
        /// Returns every repeated attribute collection the measurement holds, including those
        /// reached through its plot managers.
        /// </summary>
        IEnumerable<IRepeatedAttributesCollection> GetAllCollections();
        void Clear();
        /// <summary>
        /// Puts the UI-only attributes back to their defaults without writing anything to the
        /// driver.
        /// </summary>
        void ResetUIOnlyAttributes();
    }
}
