// Stand-in for the host framework's metric units: a unit, optionally over another, with its labels.
using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Converters;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// A unit, optionally over a denominator unit, and the prefixes its values may be entered with.
    /// </summary>
    internal sealed class MetricUnits : IUnits
    {
        private const string NumeratorUnitsKey = "Units";
        private const string DenominatorUnitsKey = "DenominatorUnits";

        private Units numeratorUnits;
        private Units denominatorUnits;
        private bool pinNumerator;
        private IList<MetricPrefix> entryPrefixes;

        /// <summary>
        /// Creates the units; null entry prefixes allow any prefix.
        /// </summary>
        public MetricUnits(Units numeratorUnits, Units denominatorUnits, bool pinNumerator, IList<MetricPrefix> entryPrefixes)
        {
            this.numeratorUnits = numeratorUnits;
            this.denominatorUnits = denominatorUnits;
            this.pinNumerator = pinNumerator;
            this.entryPrefixes = entryPrefixes;
        }

        /// <inheritdoc/>
        public string BaseUnits => GetSymbol(this.numeratorUnits);

        /// <inheritdoc/>
        public string FormattedUnits => this.pinNumerator || this.denominatorUnits == Units.None
            ? GetSymbol(this.numeratorUnits)
            : GetSymbol(this.numeratorUnits) + "/" + GetSymbol(this.denominatorUnits);

        /// <inheritdoc/>
        public string UnitsLabel => this.FormattedUnits;

        /// <inheritdoc/>
        public void DeepCopy(IUnits other)
        {
            var units = (MetricUnits)other;
            this.numeratorUnits = units.numeratorUnits;
            this.denominatorUnits = units.denominatorUnits;
            this.pinNumerator = units.pinNumerator;
            this.entryPrefixes = units.entryPrefixes;
        }

        /// <inheritdoc/>
        public IUnits Duplicate()
        {
            return new MetricUnits(this.numeratorUnits, this.denominatorUnits, this.pinNumerator, this.entryPrefixes);
        }

        /// <summary>
        /// Writes the units into the configuration, or reads them from it.
        /// </summary>
        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            var configuration = (JObject)container;
            if (export)
            {
                configuration[NumeratorUnitsKey] = this.numeratorUnits.ToString();
                configuration[DenominatorUnitsKey] = this.denominatorUnits.ToString();
                return;
            }

            if (configuration.TryGetValue(NumeratorUnitsKey, out JToken numerator))
            {
                this.numeratorUnits = Enum.Parse<Units>((string)numerator);
            }

            if (configuration.TryGetValue(DenominatorUnitsKey, out JToken denominator))
            {
                this.denominatorUnits = Enum.Parse<Units>((string)denominator);
            }
        }

        /// <summary>
        /// Returns the symbol shown for a unit; units without a symbol give an empty string.
        /// </summary>
        private static string GetSymbol(Units units)
        {
            return units switch
            {
                Units.Hertz or Units.Frequency or Units.FM_FM => "Hz",
                Units.MHz => "MHz",
                Units.Seconds or Units.SECONDS or Units.SecondsSimple or Units.Time => "s",
                Units.Microsecond => "\u00b5s",
                Units.Meter => "m",
                Units.Degree or Units.Degrees => "\u00b0",
                Units.Volts => "V",
                Units.VoltsSquared => "Volts Squared",
                Units.VoltsPeakToPeak => "VoltsPeakToPeak",
                Units.Amps => "A",
                Units.Watts or Units.LinearPower => "W",
                Units.dB or Units.Db or Units.Decibels => "dB",
                Units.dBm or Units.Dbm or Units.DecibelMilliwatts or Units.DecibelMilliWatts or Units.DecibelMilliwattsWithReferenceLevel => "dBm",
                Units.DecibelMilliWattsPerHertz => "dBm/Hz",
                Units.DecibelWatt => "dBW",
                Units.DecibelVolt => "dBV",
                Units.DecibelMilliVolt => "dBmV",
                Units.DecibelMicroVolt => "dBuV",
                Units.Percent or Units.PERCENT or Units.PercentSimple or Units.Percentage or Units.PercentPerHundred => "%",
                _ => string.Empty,
            };
        }
    }
}
