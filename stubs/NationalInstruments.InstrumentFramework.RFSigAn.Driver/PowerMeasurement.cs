// Stand-in for the driver layer's power measurement: the mean power of the acquired IQ record.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Measures the mean power of the acquisition, a scalar result without a trace.
    /// </summary>
    public sealed class PowerMeasurement : Measurement
    {
        /// <summary>
        /// Creates the measurement.
        /// </summary>
        public PowerMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection markerCollection, AttributeCreationInfo attributeCreationInfo)
            : base(SpecAn.Power, SpecAn.PowerEnabled, modeAttributes, markerCollection, attributeCreationInfo)
        {
        }

        /// <summary>
        /// Creates none: the measurement has no settings but its enabled setting.
        /// </summary>
        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        /// <summary>
        /// Creates the average power in dBm.
        /// </summary>
        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            return new IDriverAttribute[]
            {
                new DriverDoubleAttribute(SpecAn.AveragePower, "Average Power", SpecAn.Power, Units.dBm, double.NegativeInfinity, double.PositiveInfinity, 0, true),
            };
        }

        /// <summary>
        /// Creates none: the measurement has no trace.
        /// </summary>
        public override IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
        {
            return Enumerable.Empty<ITrace>();
        }
    }
}
