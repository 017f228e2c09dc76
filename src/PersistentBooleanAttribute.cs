using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     An <see cref="IBooleanAttribute" /> that will read the last persisted value from a preference file so that it
    ///     persists between multiple runs of the application.
    /// </summary>
    public class PersistentBooleanAttribute : BooleanAttribute
    {
        private readonly string _preferenceName;

        /// <summary>
        /// The persisted value is read before the base constructor runs, so the stored preference,
        /// when present, replaces the passed value as the starting value; the passed value is used
        /// only as the fallback.
        /// </summary>
        public PersistentBooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, bool value, string preferenceName, string trueValueAsString, string falseValueAsString)
            : base(accessBehavior, updateBehavior, helpSource, PreferencesHelper.GetPreference(null, preferenceName, value), trueValueAsString, falseValueAsString, true)
        {
            _preferenceName = preferenceName;
        }

        /// <summary>
        ///     Creates an object that can apply an attribute value change in a simulated session. In addition to setting the value
        ///     of the attribute, persists the update in the Preferences file.
        /// </summary>
        /// <param name="value">The value the attribute should be updated to.</param>
        /// <param name="completion">Action that should be called when this update action is completed. </param>
        /// <returns>An object that implements the <see cref="IUpdateAction" /> interface.</returns>
        public override IUpdateAction CreateUpdateAction(object value, Action completion)
        {
            // Stores the preference before the update action is created, so it is saved even if
            // that action is never run or later fails.
            PreferencesHelper.SetPreference(null, _preferenceName, value);
            return base.CreateUpdateAction(value, completion);
        }
    }
}
