// Stand-in for the preference that shows pins and sites instead of instrument ports.
using System;
using NationalInstruments.Core;

namespace NationalInstruments.Semiconductor.Specifications
{
    /// <summary>
    /// Preferences of the pin and site aware view.
    /// </summary>
    public static class PinSiteAwarePreferences
    {
        /// <summary>
        /// Raised after the preference changed; the host's instruments then call their OnPinSiteAwarePreferencesChanged.
        /// </summary>
        public static event EventHandler PreferencesChanged;

        /// <summary>
        /// Whether ports are shown by their pins and sites; kept in the preferences, off unless set.
        /// </summary>
        public static bool IsPinSiteAwareViewEnabled
        {
            get => PreferencesHelper.GetPreference(null, nameof(IsPinSiteAwareViewEnabled), false);
            set
            {
                PreferencesHelper.SetPreference(null, nameof(IsPinSiteAwareViewEnabled), value);
                PreferencesChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }
}
