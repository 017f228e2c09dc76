using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     An <see cref="IDoubleAttribute" /> that will read the last persisted value from a preference file so that it
    ///     persists between multiple runs of the application.
    /// </summary>
    public class PersistentDoubleAttribute : DoubleAttribute
    {
        private readonly string _preferenceName;

        /// <summary>
        /// The persisted value replaces the passed value as the starting value, and the passed
        /// value is only the fallback; minimum and maximum are passed alongside it to the base
        /// constructor.
        /// </summary>
        public PersistentDoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, double minimum, double maximum, double value, string preferenceName, double interval, DoubleValueFormatter valueFormatter)
            : base(accessBehavior, updateBehavior, helpSource, minimum, maximum, PreferencesHelper.GetPreference(null, preferenceName, value), interval, valueFormatter, true)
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
            // Stores the preference before the update action exists, so the saved value can get
            // ahead of the value actually applied.
            PreferencesHelper.SetPreference(null, _preferenceName, value);
            return base.CreateUpdateAction(value, completion);
        }
    }
}
