/*
 * A boolean attribute that turns on or off a mode named by its label. Setting it true adds that
 * mode and switches to it; setting it false removes it. A separate LoadedInDriver flag marks the
 * attribute dirty whenever it changes, and that flag is carried over when the attribute is deep
 * copied.
 */
using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class EnableModeAttribute : BooleanAttribute
    {
        readonly IModeManager _modeManager;
        bool _loadedInDriver;

        /// <summary>
        /// The label serves both as the help source text and as the mode name used by the update
        /// action.
        /// </summary>
        public EnableModeAttribute(IModeManager modeManager, string label, bool value) : base(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
            UpdateBehavior.CanUpdateWithoutFinalize, 
            new HelpSource(label),
            value, InstrumentFramework.Resources.Strings.True, InstrumentFramework.Resources.Strings.False, true)
        {
            _modeManager = modeManager;
            Label = label;
        }

        public bool LoadedInDriver
        {
            get { return _loadedInDriver; }
            set
            {
                // Setting the same value again returns early, so the attribute is not marked
                // dirty.
                if (_loadedInDriver == value)
                {
                    return;
                }

                _loadedInDriver = value;
                MarkDirty();
            }
        }

        public override IUpdateAction CreateUpdateAction(object value, Action completion)
        {
            // The value is cast to bool only when the action runs, so a non-bool value throws
            // then, not here. CurrentValue changes before the mode manager is called.
            return new UpdateAction(() =>
            {
                var isEnabled = (bool)value;
                CurrentValue = isEnabled;

                if (isEnabled)
                {
                    // The mode is added with an empty second argument and then made current, so
                    // enabling also switches to it.
                    _modeManager.AddMode(Label, "");
                    _modeManager.ChangeMode(Label);
                }
                else
                {
                    _modeManager.RemoveMode(Label);
                }
            }, completion, UpdateBehavior);
        }

        protected override void DeepCopyAttribute(Attribute<bool> other)
        {
            // The parameter is typed Attribute<bool>, so any other subclass passed in throws
            // here.
            LoadedInDriver = ((EnableModeAttribute)other).LoadedInDriver;
            // The LoadedInDriver flag is copied before the base copies the boolean value.
            base.DeepCopyAttribute(other);
        }
    }
}
