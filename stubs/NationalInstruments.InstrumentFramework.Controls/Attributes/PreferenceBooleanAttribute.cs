// Stand-in for the host framework's boolean attribute whose value is kept in the preferences.
using System;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// A boolean attribute that starts from the stored preference and stores each value it is asked to take.
    /// </summary>
    internal sealed class PreferenceBooleanAttribute : BooleanAttribute
    {
        private readonly string preferenceName;

        /// <summary>
        /// Creates the attribute; the stored preference, when present, replaces the given value.
        /// </summary>
        public PreferenceBooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, bool value, string preferenceName)
            : base(accessBehavior, updateBehavior, helpSource, PreferencesHelper.GetPreference(null, preferenceName, value), string.Empty, string.Empty)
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
