// Stand-in for the host framework's double attribute whose value is kept in the preferences.
using System;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// A double attribute that starts from the stored preference and stores each value it is asked to take.
    /// </summary>
    internal sealed class PreferenceDoubleAttribute : DoubleAttribute
    {
        private readonly string preferenceName;

        /// <summary>
        /// Creates the attribute; the stored preference, when present, replaces the given value.
        /// </summary>
        public PreferenceDoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, double minimum, double maximum, double value, string preferenceName)
            : base(accessBehavior, updateBehavior, helpSource, minimum, maximum, PreferencesHelper.GetPreference(null, preferenceName, value), 0, null)
        {
            this.preferenceName = preferenceName;
        }

        /// <summary>
        /// Stores the value in the preferences, then creates the update that sets it.
        /// </summary>
        public override IUpdateAction CreateUpdateAction(object value, Action completion)
        {
            PreferencesHelper.SetPreference(null, this.preferenceName, value);
            return base.CreateUpdateAction(value, completion);
        }
    }
}
