/*
 * Declares how IQ capture data is handled over a measurement cycle: results are refreshed from
 * driver operations or cleared, gathered as notification data items, and written out through
 * visitors that a caller-supplied factory creates from a string.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Document.SourceModel;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
	internal interface IIQDataManager
	{
		IBooleanAttribute IQDataEnabledAttribute { get; }

		IEnumerable<IAttribute> CollectSynchronizedAttributes();

		void UpdateResults(IDriverOperations driverOperations);

		void CollectDataItems(IInstrumentNotificationCollection notificationCollection);

		void Save(Func<string, ICaptureDataVisitor> createDataCaptureVisitorDelegate);

		void UpdateFilePath(string dataCaptureDirectory, string prefixToFilePath, DataCaptureFormat dataFormat);

		void ClearResults();
	}
}
