// Stand-in for the host's cached value of one feature toggle, kept in the preferences.
using System;
using NationalInstruments.Core;

namespace NationalInstruments.FeatureToggles
{
    /// <summary>
    /// The value of one feature toggle. It is read from the preferences on first use and kept; when the
    /// preferences hold no value the toggle's declared default is used.
    /// </summary>
    public sealed class FeatureToggleValueCache
    {
        private readonly Lazy<bool> _isEnabled;

        /// <summary>
        /// Creates the cache of toggle <paramref name="name"/>.
        /// </summary>
        /// <param name="name">The toggle's name, the preference it is stored under.</param>
        /// <param name="enabledByDefault">The value when the preferences hold none.</param>
        public FeatureToggleValueCache(string name, bool enabledByDefault)
        {
            this._isEnabled = new Lazy<bool>(() => PreferencesHelper.GetPreference(null, name, enabledByDefault));
        }

        /// <summary>
        /// Whether the feature is enabled.
        /// </summary>
        public bool IsEnabled => this._isEnabled.Value;
    }
}
