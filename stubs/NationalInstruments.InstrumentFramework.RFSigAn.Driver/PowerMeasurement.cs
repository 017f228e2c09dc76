// Stand-in for the driver layer's power measurement: the mean power of the acquired IQ record, and the power of the
// acquired spectrum within each carrier's band and its two adjacent channels.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Measures the mean power of the acquisition, a scalar result without a trace, and the power in each carrier and in
    /// its lower and upper adjacent channels, one result group per carrier.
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
        /// Gets the carriers' index: the measurement measures each carrier.
        /// </summary>
        protected override string MeasuredCollectionIndexTag => SpecAn.CarrierIndex;

        /// <summary>
        /// Gets each carrier's offset frequency and bandwidth, which set its band.
        /// </summary>
        protected override IEnumerable<string> MeasuredCollectionAttributeTags => new[] { SpecAn.CarrierOffset, SpecAn.CarrierBandwidth };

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
        /// Creates the carriers' results, as many as the session has carriers: each carrier's power, and within it its
        /// lower and upper adjacent channels' power, so the results table selects the carrier to show.
        /// </summary>
        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            var carriers = RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                new DriverIntegerAttribute(SpecAn.CarrierCount, "Carriers", "Carrier", 1, 4, (long)SpecAn.Defaults[SpecAn.CarrierCount], true),
                new DriverEnumAttribute(SpecAn.CarrierResultIndex, "Carrier", "Carrier", new Dictionary<long, string> { { 0, "0" } }, 0),
                (parent, carrier) => RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(
                    new List<IDriverAttribute>
                    {
                        new DriverDoubleAttribute(SpecAn.CarrierPower, "Carrier Power", "Carrier", Units.dBm, double.NegativeInfinity, double.PositiveInfinity, 0, true, SpecAn.CarrierSelector(carrier)),
                    },
                    new List<IRepeatedAttributesCollection>
                    {
                        RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                            new DriverIntegerAttribute(SpecAn.AdjacentCount, "Adjacent Channels", "Adjacent Channel", 2, 2, 2, true),
                            new DriverEnumAttribute(SpecAn.AdjacentIndex, "Adjacent Channel", "Adjacent Channel", new Dictionary<long, string> { { 0, "Lower" }, { 1, "Upper" } }, 0),
                            (child, adjacent) => RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(
                                new List<IDriverAttribute>
                                {
                                    new DriverDoubleAttribute(SpecAn.AdjacentPower, "Adjacent Power", "Adjacent Channel", Units.dBm, double.NegativeInfinity, double.PositiveInfinity, 0, true, SpecAn.AdjacentSelector(carrier, adjacent)),
                                },
                                new List<IRepeatedAttributesCollection>())),
                    }));
            return new[] { carriers };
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
