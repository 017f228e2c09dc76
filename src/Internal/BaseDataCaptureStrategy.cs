/*
 * Gathers a capture into sections of data items and passes each section to a visitor that writes
 * it out. CollectDataItems must run before any configuration writer, because those writers read
 * the stored capture item, which is null until then. Subclasses implement Save and call the
 * protected writers in their chosen order. The writers for traces, markers and tabular results
 * drop hidden items when the options ask for visible results only.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System;
    using System.Linq;
    using Strings = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;

    internal abstract class BaseDataCaptureStrategy : IDataCaptureStrategy
    {
        /// <summary>
        /// Set only by CollectDataItems; calling it again replaces the previous capture.
        /// </summary>
        private InstrumentDataCaptureItem _instrumentCaptureItem;
        
        protected BaseDataCaptureStrategy(DataCaptureSelectionOptions captureOptions)
        {
            CaptureOptions = captureOptions;
        }

        public DataCaptureSelectionOptions CaptureOptions { get; private set; }

        public InstrumentDataCaptureItem InstrumentCaptureItem
        {
            get { return _instrumentCaptureItem; }
        }

        public abstract void Save(Func<string, ICaptureDataVisitor> createCsvDataCaptureVisitorDelegate);

        public void CollectDataItems(Func<InstrumentDataCaptureItem> collectInstrumentDataItem)
        {
            // The delegate runs right away, so the capture reflects the state at this call and not
            // at a later Save.
            _instrumentCaptureItem = collectInstrumentDataItem();
        }

        protected void WriteTraces(ICaptureDataVisitor dataVisitor, string header, params TraceDataCaptureItem[] traceDataCaptureItems)
        {
            // All selected traces go under one section, and that section is still visited when no
            // trace passes the filter.
            SectionHeaderDataItem tracesSection = new SectionHeaderDataItem(header, null);
            foreach (TraceDataCaptureItem traceDataCaptureItem in traceDataCaptureItems)
            {
                // If the option is off, every trace is written; if it is on, only visible traces
                // are written.
                if (!CaptureOptions.ExportOnlyVisibleResults || traceDataCaptureItem.IsVisible)
                {
                    foreach (IDataItem traceDataItem in traceDataCaptureItem.TraceDataItems)
                    {
                        tracesSection.Child.Add(traceDataItem);
                    }
                }
            }

            tracesSection.Accept(dataVisitor);
        }

        protected void WriteScalarResults(ICaptureDataVisitor dataVisitor, ResultsDataCaptureItem resultsDataCaptureItem)
        {
            // Each table gets its own section. Tables are written in a fixed order: all scalar
            // tables, then all array tables, then all repeated tables.
            foreach (var scalarResultTable in resultsDataCaptureItem.ScalarResults)
            {
                WriteTabularResults(dataVisitor, scalarResultTable);
            }

            foreach (var arrayResultTable in resultsDataCaptureItem.ArrayResults)
            {
                WriteTabularResults(dataVisitor, arrayResultTable);
            }

            foreach (var repeatedResultTable in resultsDataCaptureItem.RepeatedResults)
            {
                WriteTabularResults(dataVisitor, repeatedResultTable);
            }
        }

        protected void WriteModeAndMeasurementConfiguration(ICaptureDataVisitor dataVisitor, IMeasurement measurement, TabularDataItem measurementConfiguration)
        {
            // The rows are written in this order: instrument configuration, mode name, measurement
            // name, mode configuration, measurement configuration.
            SectionHeaderDataItem configurationSection = new SectionHeaderDataItem(string.Empty, null);
            TabularDataItem tabularDataItem = new TabularDataItem(string.Empty);

            tabularDataItem.TabularData.AddRange(_instrumentCaptureItem.InstrumentConfiguration.TabularData);
            tabularDataItem.TabularData.Add(CreateModeHeader());
            tabularDataItem.TabularData.Add(CreateMeasurementHeader(measurement));
            tabularDataItem.TabularData.AddRange(_instrumentCaptureItem.ModeCaptureItem.ModeConfiguration.TabularData);
            tabularDataItem.TabularData.AddRange(measurementConfiguration.TabularData);

            configurationSection.Child.Add(tabularDataItem);
            configurationSection.Accept(dataVisitor);
        }

        /// <summary>
        /// This is the same layout as the combined writer, with the measurement name and
        /// measurement rows left out.
        /// </summary>
        protected void WriteModeConfiguration(ICaptureDataVisitor dataVisitor)
        {
            SectionHeaderDataItem configurationSection = new SectionHeaderDataItem(string.Empty, null);
            TabularDataItem tabularDataItem = new TabularDataItem(string.Empty);

            tabularDataItem.TabularData.AddRange(_instrumentCaptureItem.InstrumentConfiguration.TabularData);
            tabularDataItem.TabularData.Add(CreateModeHeader());
            tabularDataItem.TabularData.AddRange(_instrumentCaptureItem.ModeCaptureItem.ModeConfiguration.TabularData);

            configurationSection.Child.Add(tabularDataItem);
            configurationSection.Accept(dataVisitor);
        }

        /// <summary>
        /// Only the measurement name and measurement rows are written. This writer does not read
        /// the stored capture, so it works before CollectDataItems.
        /// </summary>
        protected void WriteMeasurementConfiguration(ICaptureDataVisitor dataVisitor, IMeasurement measurement, TabularDataItem measurementConfiguration)
        {
            SectionHeaderDataItem configurationSection = new SectionHeaderDataItem(string.Empty, null);
            TabularDataItem tabularDataItem = new TabularDataItem(string.Empty);

            tabularDataItem.TabularData.Add(CreateMeasurementHeader(measurement));
            tabularDataItem.TabularData.AddRange(measurementConfiguration.TabularData);

            configurationSection.Child.Add(tabularDataItem);
            configurationSection.Accept(dataVisitor);
        }

        protected void WriteMarkerTable(ICaptureDataVisitor dataVisitor, params TraceDataCaptureItem[] traceDataCaptureItems)
        {
            // Marker tables from every trace that passes the visibility filter are merged, keeping
            // the trace order.
            TabularDataItem[] markerResults = traceDataCaptureItems.Where(x => !CaptureOptions.ExportOnlyVisibleResults || x.IsVisible).SelectMany(x => x.MarkerResults).ToArray();
            // When there are no marker tables, no section is written at all.
            if (markerResults.Any())
            {
                SectionHeaderDataItem markersTableSection = new SectionHeaderDataItem(string.Empty, null);
                TabularDataItem markersTable = new TabularDataItem(string.Empty);
                markersTable.TabularData.AddRange(markerResults.SelectMany(x => x.TabularData));
                // The column headers come only from the first table, so every merged row is
                // labeled with that table's columns.
                markersTable.ColumnHeaderWithUnit.AddRange(markerResults.First().ColumnHeaderWithUnit);

                markersTableSection.Child.Add(markersTable);
                markersTableSection.Accept(dataVisitor);
            }
        }

        private TabularDataItemRow CreateModeHeader()
        {
            return new TabularDataItemRow(Strings.PersonalitySection, _instrumentCaptureItem.ModeCaptureItem.Mode.ShortDisplayName);
        }

        private TabularDataItemRow CreateMeasurementHeader(IMeasurement measurement)
        {
            return new TabularDataItemRow(Strings.Measurement, measurement.ShortName);
        }

        private void WriteTabularResults(ICaptureDataVisitor dataVisitor, TabularDataItem table)
        {
            // A hidden table is skipped entirely only when the visible-only option is set.
            if (!CaptureOptions.ExportOnlyVisibleResults || table.IsVisible)
            {
                SectionHeaderDataItem tableSection = new SectionHeaderDataItem(string.Empty, null);
                tableSection.Child.Add(table);

                tableSection.Accept(dataVisitor);
            }
        }
    }
}
