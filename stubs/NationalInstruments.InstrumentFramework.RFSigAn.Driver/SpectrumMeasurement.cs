// Stand-in for the driver layer's spectrum measurement: a spectrum trace over the span around the centre
// frequency, and the frequency and level of its highest bin.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Measures the spectrum in the power units set on it.
    /// </summary>
    public sealed class SpectrumMeasurement : Measurement
    {
        private DriverEnumAttribute _powerUnits;
        private DriverSpectrumAttribute _spectrum;

        /// <summary>
        /// Creates the measurement; its trace follows the mode's centre frequency and reference level.
        /// </summary>
        public SpectrumMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection markerCollection, AttributeCreationInfo attributeCreationInfo)
            : base(SpecAn.Spectrum, SpecAn.SpectrumEnabled, modeAttributes, markerCollection, attributeCreationInfo)
        {
        }

        /// <summary>
        /// Creates the power units: dBm, or dBm/Hz.
        /// </summary>
        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            var units = new Dictionary<long, string> { { 0, "dBm" }, { 1, "dBm/Hz" } };
            this._powerUnits = new DriverEnumAttribute(SpecAn.SpectrumPowerUnits, "Power Units", SpecAn.Spectrum, units, (long)SpecAn.Defaults[SpecAn.SpectrumPowerUnits]);
            return new IDriverAttribute[] { this._powerUnits };
        }

        /// <summary>
        /// Creates the peak frequency and peak level.
        /// </summary>
        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            return new IDriverAttribute[]
            {
                new DriverDoubleAttribute(SpecAn.PeakFrequency, "Peak Frequency", SpecAn.Spectrum, Units.Hertz, double.NegativeInfinity, double.PositiveInfinity, 0, true),
                new DriverDoubleAttribute(SpecAn.PeakPower, "Peak Power", SpecAn.Spectrum, Units.None, double.NegativeInfinity, double.PositiveInfinity, 0, true),
            };
        }

        /// <summary>
        /// Creates the spectrum trace with <see cref="TraceFactory.CreateSpectrumTrace"/>; it has the mode's markers.
        /// </summary>
        public override IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
        {
            this._spectrum = new DriverSpectrumAttribute(SpecAn.SpectrumTrace, "Spectrum", SpecAn.Spectrum);
            var trace = TraceFactory.CreateSpectrumTrace(
                this._spectrum,
                modeAttributes.First(attribute => attribute.Tag == SpecAn.CenterFrequency),
                modeAttributes.First(attribute => attribute.Tag == SpecAn.ReferenceLevel),
                new IDriverAttribute[] { this._spectrum },
                this._powerUnits,
                true,
                markerCollection,
                0,
                "Spectrum",
                SpecAn.Spectrum);
            return new[] { trace };
        }
    }
}
