using System.Collections.Generic;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Builds data capture items for a single measurement.
    /// </summary>
    internal interface IMeasurementDataCapture
    {
        /// <summary>
        /// Collects the measurement data items.
        /// </summary>
        /// <param name="modeAttributes">The mode attributes.</param>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        MeasurementDataCaptureItem CollectDataItems(IEnumerable<IDriverAttribute> modeAttributes, IDataItem parent);
    }
}
