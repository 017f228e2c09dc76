namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// This is a factory class for creating read only driver attribute collections. This factory has the following constraints:
    ///     - all attributes are ReadOnly
    /// </summary>
    /// <remarks>
    /// This is used in conjuction with RepeatedAttributeCollectionFactory.
    /// </remarks>
    public static class ResultOnlyAttributeFactory
    {
        /// <summary>
        /// Create an <see cref="IDoubleAttribute"/> with initially attribute with no minimum and maxium values, a value of 0, and units of metric.
        /// </summary>
        public static IDoubleAttribute CreateDoubleResultAttribute()
        {
            // Infinite bounds mean range checks never reject a finite result.
            return AttributeFactory.CreateDoubleAttribute(
                AttributeAccessBehavior.AlwaysReadOnly, 
                UpdateBehavior.Immediate,
                new HelpSource(),
                UnitsFactory.CreateMetricUnits(),
                double.NegativeInfinity, 
                double.PositiveInfinity,
                0d);
        }

        /// <summary>
        /// Create an <see cref="IStringAttribute"/> with default behavior.
        /// </summary>
        public static IStringAttribute CreateStringResultAttribute(string value = "")
        {
            // Defaults to an empty string rather than null.
            return AttributeFactory.CreateStringAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(),
                value);
        }

        /// <summary>
        /// Create an <see cref="IInstantiableIntegerAttribute"/> with metric units and max and min boundaries of long.Max and long.Min
        /// </summary>
        public static IIntegerAttribute CreateIntegerResultAttribute()
        {
            // The full long range is allowed, so range checks never reject a result.
            return AttributeFactory.CreateIntegerAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(),
                UnitsFactory.CreateMetricUnits(),
                long.MinValue,
                long.MaxValue,
                0L);
        }

        /// <summary>
        /// Create an <see cref="IInstantiableIntegerAttribute"/> with metric units and max and min boundaries of long.Max and long.Min that can be coerced and used to set future attributes
        /// </summary>
        public static IIntegerAttribute CreateIntegerCoercibleResultAttribute()
        {
            // The coercible variant takes the same bounds as the plain integer result attribute.
            return AttributeFactory.CreateIntegerCoercibleAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(),
                UnitsFactory.CreateMetricUnits(),
                long.MinValue,
                long.MaxValue,
                0L);
        }

        /// <summary>
        /// Create an <see cref="IBooleanAttribute"/> with default behavior and names.
        /// </summary>
        public static IBooleanAttribute CreateBooleanResultAttribute()
        {
            // Both display strings are empty, so true and false look the same wherever those
            // strings are shown.
            return AttributeFactory.CreateBooleanAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(),
                false,
                string.Empty,
                string.Empty);
        }

        /// <summary>
        /// Create an <see cref="IArrayAttribute{T}"/> that's type is double with default behavior and names.
        /// </summary>
        public static IArrayAttribute<double> CreateDoubleArrayResultAttribute()
        {
            // Starts as an empty array rather than null.
            return AttributeFactory.CreateArrayAttribute<double>(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(),
                new double[0]
            );
        }
    }
}
