// Stand-in for the preference that shows pins and sites instead of instrument ports.
using NationalInstruments.Core;

namespace NationalInstruments.Semiconductor.Specifications
{
    /// <summary>
    /// Preferences of the pin and site aware view.
    /// </summary>
    public static class PinSiteAwarePreferences
    {
        /// <summary>
        /// Whether ports are shown by their pins and sites; kept in the preferences, off unless set.
        /// </summary>
        public static bool IsPinSiteAwareViewEnabled => PreferencesHelper.GetPreference(null, nameof(IsPinSiteAwareViewEnabled), false);
    }
}
