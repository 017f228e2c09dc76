
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Contains methods to return an object of appropriate concrete class of ISettingsPanelViewModelCreator
    /// type, derived based on the type of IModeSettingsPanel.
    /// </summary>
    internal sealed class SettingsPanelViewModelAttributesCreatorFactory
    {
        #region Public methods

        /// <summary>
        /// Based on mode setting panel type, gets the corresponding settings panel view model creator.
        /// </summary>
        /// <param name="modeSettingsPanel">Mode settings panel to determine the concrete class derived from ISettingsPanelViewModelCreator to be created.</param>
        /// <param name="isOnlySingleMeasurementEnabled">Flag to determine in cases when mode supports both single and multiple settings,
        /// whether to restrict only to single or allow both.</param>
        /// <param name="pinMapService">pin map service to be used to discover the pins.</param>
        /// <returns>Settings panel view model creator.</returns>
        public static ISettingsPanelViewModelCreator GetSettingsPanelViewModelCreator(IModeSettingsPanel modeSettingsPanel, bool isOnlySingleMeasurementEnabled, IPinMapService pinMapService)
        {
            // A panel that is not single-measurement always gets the multiple creator, even if it
            // does not implement the multiple interface, in which case the "as" cast passes null.
            // A panel implementing both gets the multiple creator unless the flag restricts it to
            // single.
            if(!(modeSettingsPanel is IModeSettingsPanelSingleMeasurement) || (modeSettingsPanel is IModeSettingsPanelMultipleMeasurements && !isOnlySingleMeasurementEnabled))
            {
                return new MultipleMeasurementsViewModelCreator(modeSettingsPanel as IModeSettingsPanelMultipleMeasurements, pinMapService);
            }
            else
            {
                // Reached only when the panel implements the single-measurement interface, so this
                // cast is never null.
                return new SingleMeasurementViewModelCreator(modeSettingsPanel as IModeSettingsPanelSingleMeasurement, pinMapService);
            }
        }
        #endregion 
    }
}
