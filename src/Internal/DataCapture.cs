/*
 * Runs a data capture. It first gathers data items through the capture strategy and the IQ data
 * manager, then saves them in a background activity from the scheduled activity manager. The
 * strategy's data is always saved as CSV, while the IQ data is saved as CSV or TDMS according to
 * the chosen format. Each save receives a factory that turns a file path into a visitor.
 */
using NationalInstruments.Composition;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using System;
using System.Threading.Tasks;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class DataCapture
    {
        private readonly ICompositionHost _host;
        private readonly IDataCaptureStrategy _dataCaptureStrategy;
        private readonly DataCaptureFormat _dataFormat;
        private readonly IScheduledActivityManager _scheduledActivityManager;
        private readonly IIQDataManager _iqDataManager;
        private readonly IInstrumentNotificationCollection _notificationCollection;

        public DataCapture(ICompositionHost host, IDataCaptureStrategy dataCaptureStrategy, DataCaptureFormat dataFormat, IIQDataManager iqDataManager, IInstrumentNotificationCollection notificationCollection)
        {
            _host = host;
            _dataCaptureStrategy = dataCaptureStrategy;
            _dataFormat = dataFormat;
            _scheduledActivityManager = _host.GetSharedExportedValue<IScheduledActivityManager>();
            _iqDataManager = iqDataManager;
            _notificationCollection = notificationCollection;
        }

        /// <summary>
        /// Collection runs on the caller's thread before the save is started, so the files hold the
        /// items gathered by this call; the method then awaits the background save.
        /// </summary>
        public async Task CollectDataItemsAsync(Func<InstrumentDataCaptureItem> collectInstrumentDataItem)
        {
            _dataCaptureStrategy.CollectDataItems(collectInstrumentDataItem);
            _iqDataManager.CollectDataItems(_notificationCollection);
            await CaptureDataAsync();
        }

        private Task CaptureDataAsync() => _scheduledActivityManager.RunBackgroundActivityAsync(nameof(CaptureDataAsync), () =>
        {
            _dataCaptureStrategy.Save(CreateCsvVisitor);
            Func<string, ICaptureDataVisitor> createVisitor = _dataFormat == DataCaptureFormat.CSV ? CreateCsvVisitor : CreateTdmsVisitor;
            _iqDataManager.Save(createVisitor);
        });

        private ICaptureDataVisitor CreateCsvVisitor(string path) => new CsvCaptureDataVisitor(_host, path);

        private ICaptureDataVisitor CreateTdmsVisitor(string path) => new TdmsCaptureDataVisitor(path);
    }
}
