namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Allows objects to find available colors that are not already used in the application for measurements.
    /// </summary>
    public interface IColorManager
    {
        /// <summary>
        /// This method requests the next available color for measurement use.
        /// </summary>
        /// <returns>A string representation of a color.</returns>
        string ReserveAvailableMeasurementColor();

        /// <summary>
        /// This method is the reverse of ReserveAvailableMeasurementColor and releases a previously reserved color.
        /// </summary>
        void UnReserveMeasurementColor(string color);
    }
}
