namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Power graph settings: y-axis range, auto scale, y-axis maximum and power units.
    /// </summary>
    internal interface IPowerGraphConfiguration : IGraphConfiguration
    {
        /// <summary>
        /// Gets the IDoubleAttribute corresponding to the y-axis range attribute
        /// </summary>
        public IDoubleAttribute YAxisRangeAttribute { get;}

        /// <summary>
        /// Gets the IBooleanAttribute corresponding to the y-axis auto scale attribute
        /// </summary>
        public IBooleanAttribute AutoScaleAttribute { get; }

        /// <summary>
        /// Gets the IDoubleAttribute corresponding to the y-axis maximum value
        /// </summary>
        public IDoubleAttribute YAxisMaximumAttribute { get; }

        /// <summary>
        /// Updates the power units stored in IMeasurement.MeasurementViewModelAttributes[0].PowerUnits
        /// </summary>
        /// <param name="targetUnits">The value of the unit change.</param>
        public void UpdatePowerUnits(string targetUnits);
    }
}
