using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// A helper class that holds all the information required to fill up the instrument section of the
    /// settings panel.
    /// </summary>
    internal sealed class SettingsPanelInstrumentSectionInformation
    {
        #region Construction

        /// <summary>
        /// A paramaterized constructor
        /// </summary>
        public SettingsPanelInstrumentSectionInformation(IEnumerable<IViewModelAttribute> instrumentTier1ViewModelAttributes, string modeSettingsString)
        {
            // The sequence is stored as given and not copied or enumerated here, so a lazy or
            // reused source is enumerated again by each reader.
            InstrumentTier1ViewModelAttributes = instrumentTier1ViewModelAttributes;
            // Stored as given, with no null or empty check; the save operation writes whatever
            // string arrives here.
            ModeSettingsString = modeSettingsString;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Irrespective of whether the mode uses an instrument section or not, we need to provide the list of attributes to represent an instrument section.
        /// </summary>
        public IEnumerable<IViewModelAttribute> InstrumentTier1ViewModelAttributes { get; private set; }

        /// <summary>
        /// String which needs to be written to the file on save operation.
        /// This depends on whether the mode uses an instrument section or not.
        /// </summary>
        public string ModeSettingsString { get; private set; }
        #endregion
    }
}
