// Stand-in for the host's factory of converters between values and their driver representation.
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.SCPI;

namespace NationalInstruments.InstrumentFramework.Specifications
{
    /// <summary>
    /// Creates converters between values and the values the driver uses for them.
    /// </summary>
    public static class DriverValueConverterFactory
    {
        /// <summary>
        /// Creates a converter from the table of each value and its driver value.
        /// </summary>
        public static IDriverValueConverter<TValue, TDriverValue> Create<TValue, TDriverValue>(IDictionary<TValue, TDriverValue> driverValues)
        {
            return new TableConverter<TValue, TDriverValue>(driverValues.ToDictionary(pair => pair.Value, pair => pair.Key));
        }

        private sealed class TableConverter<TValue, TDriverValue> : IDriverValueConverter<TValue, TDriverValue>
        {
            private readonly IReadOnlyDictionary<TDriverValue, TValue> _valuesByDriverValue;

            public TableConverter(IReadOnlyDictionary<TDriverValue, TValue> valuesByDriverValue)
            {
                this._valuesByDriverValue = valuesByDriverValue;
            }

            public TValue ConvertValueFromDriver(TDriverValue driverValue)
            {
                return this._valuesByDriverValue[driverValue];
            }
        }
    }
}
