using System;
using NationalInstruments.Core;
using NationalInstruments.Tdms;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// This visitor writes only I/Q data, and does so into a TDMS file. Every other item type is
    /// reported through the log and writes nothing.
    /// </summary>
    internal sealed class TdmsCaptureDataVisitor : Disposable, ICaptureDataVisitor
    {
        private readonly TdmsFile _tdmsFile;

        // Define tdms file format and read/write permissions
        private static TdmsFileOptions ReadWriteTdmsFileOptions { get; } = new TdmsFileOptions(
                                                                            TdmsFileFormat.Tdms2,
                                                                            TdmsFileAccess.ReadWrite,
                                                                            storeMetadataInBufferOption: true,
                                                                            storeRawDataInBufferOption: true,
                                                                            byteOrder: TdmsByteOrder.LittleEndian);
        public TdmsCaptureDataVisitor(string pathToSave)
        {
            // The file is opened for read and write in the constructor and stays open until
            // Dispose.
            _tdmsFile = new TdmsFile(pathToSave, ReadWriteTdmsFileOptions);
        }

        public void Visit(SectionHeaderDataItem dataItem)
        {
            // Children are visited in list order, and each nested section header recurses the same
            // way.
            dataItem.Child.ForEach(x => x.Accept(this));
        }

        public void Visit<T>(AnalogWaveformDataItem<T> dataItem) where T : IConvertible
        {
            LogVisitMethodNotImplemented(nameof(AnalogWaveformDataItem<T>));
        }

        public void Visit(IQDataItem dataItem)
        {
            // The channel 'waveforms' group contains the waveform data. The group name cannot be changed
            const string groupName = "waveforms";

            // Get properties for waveform element
            double sampleInterval = dataItem.SampleInterval;
            // sampleInterval must not be zero, because IQRate below is its reciprocal; a 1e-6 s
            // interval gives 1e6.
            double timeOffset = dataItem.TimeOffset;

            dataItem.ExtractInterleavedIQData(out float[] interleavedData);

            // Create a single-precision channel holding the interleaved I/Q data
            TdmsChannel channel = _tdmsFile.AddChannelGroup(groupName).AddChannel("Channel 0", TdmsDataType.SingleFloat);
            channel.AddProperty(new TdmsProperty("dt", TdmsPropertyDataType.Double, sampleInterval));
            channel.AddProperty(new TdmsProperty("t0", TdmsPropertyDataType.Double, timeOffset));
            // These property names and values are what TDMS waveform readers look for, so renaming
            // them breaks reading the file back as I/Q.
            channel.AddProperty(new TdmsProperty("NI_RF_WaveformType", TdmsPropertyDataType.String, "InterleavedIQCluster"));
            channel.AddProperty(new TdmsProperty("NI_RF_Headroom", TdmsPropertyDataType.Double, 0.0));
            channel.AddProperty(new TdmsProperty("NI_RF_IQRate", TdmsPropertyDataType.Double, 1.0 / sampleInterval));

            // Data is appended only after every property is set, so the properties are written
            // together with the first segment.
            channel.AppendData(interleavedData);

            // Save runs inside each IQ visit, so the data reaches disk before the visitor is
            // disposed.
            _tdmsFile.Save();
        }

        public void Visit<T>(SpectrumWaveformDataItem<T> dataItem) where T : IConvertible
        {
            LogVisitMethodNotImplemented(nameof(SpectrumWaveformDataItem<T>));
        }

        public void Visit(TabularDataItem dataItem)
        {
            LogVisitMethodNotImplemented(nameof(TabularDataItem));
        }

        /// <summary>
        /// Visit complex single array data item.
        /// </summary>
        /// <param name="dataItem">The complex single array data item.</param>
        public void Visit(ComplexSingleArrayDataItem dataItem)
        {
            LogVisitMethodNotImplemented(nameof(ComplexSingleArrayDataItem));
        }

        /// <summary>
        /// Visit complex single array with frequency list data item.
        /// </summary>
        /// <param name="dataItem">The complex single array with frequency list data item.</param>
        public void Visit(ComplexSingleArrayWithFrequencyListDataItem dataItem)
        {
            LogVisitMethodNotImplemented(nameof(ComplexSingleArrayWithFrequencyListDataItem));
        }

        /// <summary>
        /// Visit Points array data item.
        /// </summary>
        /// <param name="dataItem">The Points array data item.</param>
        public void Visit(PointsArrayDataItem dataItem)
        {
            LogVisitMethodNotImplemented(nameof(PointsArrayDataItem));
        }

        /// <summary>
        /// Visit Points array with frequency list data item.
        /// </summary>
        /// <param name="dataItem">The Points array with frequency list data item.</param>
        public void Visit(PointsArrayWithFrequencyListDataItem dataItem)
        {
            LogVisitMethodNotImplemented(nameof(PointsArrayWithFrequencyListDataItem));
        }
        protected override void DisposeManagedResources()
        {
            // This closes the TDMS file first, then lets the base class finish disposal.
            _tdmsFile.Dispose();
            base.DisposeManagedResources();
        }

        private void LogVisitMethodNotImplemented(string dataItemType)
        {
            Log.ReportErrorInternal(0u, "TdmsCaptureDataVisitor's Visit method not implemented for " + dataItemType);
        } 
    }
}
