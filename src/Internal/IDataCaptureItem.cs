using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RF;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// A captured item, with a flag for whether it is visible.
    /// </summary>
    internal interface IDataCaptureItem
    {
        /// <summary>
        /// True when the captured item is shown.
        /// </summary>
        bool IsVisible { get; }
    }

    /// <summary>
    /// A piece of captured data, with its source and key-value annotations, that is written out
    /// through a visitor.
    /// </summary>
    internal interface IDataItem
    {
        /// <summary>
        /// Source that produced the data.
        /// </summary>
        string Source { get; }

        /// <summary>
        /// Annotations kept in order as key-value pairs.
        /// </summary>
        IList<KeyValuePair<AnnotationKey, string>> Annotations { get; }

        /// <summary>
        /// Accepts a data capture visitor.
        /// </summary>
        /// <param name="captureDataVisitor">The visitor</param>
        void Accept(ICaptureDataVisitor captureDataVisitor);

        /// <summary>
        /// Returns defaultValue when no annotation with that key is present. The default is null
        /// when none is given.
        /// </summary>
        string GetAnnotation(AnnotationKey annotationKey, string defaultValue = null);

    }

    /// <summary>
    /// Visitor to add support for streaming captured data to a file stream using
    /// adding new new objects that accept visitor should be possible with extending one of the classes implementing this interface.
    /// Use DataCaptureVisitor in Common.
    /// </summary>
    internal interface ICaptureDataVisitor : IDisposable
    {
        /// <summary>
        /// Visit DataItemWithAnalogWaveformAccess
        /// </summary>
        void Visit<T>(AnalogWaveformDataItem<T> dataItem) where T : IConvertible;
        
        /// <summary>
        /// Visit DataItemWithSpectrumWaveformAccess
        /// </summary>
        void Visit<T>(SpectrumWaveformDataItem<T> dataItem) where T : IConvertible;

        /// <summary>
        /// Visit TabularDataItem
        /// </summary>
        void Visit(TabularDataItem dataItem);

        /// <summary>
        /// Visit SectionHeaderDataItem
        /// </summary>
        void Visit(SectionHeaderDataItem dataItem);


        /// <summary>
        /// Visit ComplexSingleArrayDataItem
        /// </summary>
        void Visit(ComplexSingleArrayDataItem dataItem);

        /// <summary>
        /// Visit DataItemWithComplexSingleArrayAndFrequencyListAccess
        /// </summary>
        void Visit(ComplexSingleArrayWithFrequencyListDataItem dataItem);

        /// <summary>
        /// Visit PointsArrayDataItem
        /// </summary>
        void Visit(PointsArrayDataItem dataItem);

        /// <summary>
        /// DataItemWithUserDefinedTraceAccess
        /// </summary>
        void Visit(PointsArrayWithFrequencyListDataItem dataItem);

        /// <summary>
        /// Visit IQDataItem
        /// </summary>
        void Visit(IQDataItem dataItem);
    }

    /// <summary>
    /// First collects the data items, then saves them through a visitor created for each file path.
    /// </summary>
    internal interface IDataCaptureStrategy
    {
        /// <summary>
        /// The delegate returns the data item for the instrument.
        /// </summary>
        void CollectDataItems(Func<InstrumentDataCaptureItem> collectInstrumentDataItem);
        /// <summary>
        /// Each visitor is IDisposable, so dispose it when the save is done.
        /// </summary>
        void Save(Func<string, ICaptureDataVisitor> createCsvDataCaptureVisitorDelegate);
    }
}
