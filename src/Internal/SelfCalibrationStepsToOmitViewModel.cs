/*
 * Holds the checkboxes for self-calibration steps a user may skip, shared by the plain and the
 * range self-calibration popups. Ten boolean attributes start false and are made viewable only
 * when the device's capabilities support that step. View-model attributes are created once, in a
 * fixed order, for the viewable ones alone. The group property wraps those into a steps-to-omit
 * group, and the parameters property reads all ten current values, hidden ones included, into one
 * SelfCalibrationStepsToOmitParameters.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal class SelfCalibrationStepsToOmitViewModel : BaseViewModel
    {
        #region Fields

        InstrumentViewModel instrumentViewModel;
        IBooleanAttribute preselectorAlignmentAttribute;
        IBooleanAttribute gainReferenceAttribute;
        IBooleanAttribute ifFlatnessAttribute;
        IBooleanAttribute digitizerSelfCalSupportedAttribute;
        IBooleanAttribute loSelfCalSupportedAttribute;
        IBooleanAttribute amplitudeAccuracyAttribute;
        IBooleanAttribute residualLOPowerAttribute;
        IBooleanAttribute imageSuppressionAttribute;
        IBooleanAttribute synthesizerAlignmentAttribute;
        IBooleanAttribute dCOffsetAttribute;
        /// <summary>
        /// All ten attributes, in the same order the parameters use; built only after the fields
        /// above are set.
        /// </summary>
        IEnumerable<IBooleanAttribute> allStepsToOmitAttributes;
        /// <summary>
        /// View-model attributes for supported steps only, created once in the constructor and
        /// reused by every group the property returns.
        /// </summary>
        List<IViewModelAttribute> stepsToOmitViewModelAttributes;

        #endregion
        #region Constructor
        public SelfCalibrationStepsToOmitViewModel(InstrumentViewModel instrumentViewModel,
                                                   ISelfCalStepsToOmitCapabilities selfCalStepsToOmitCapabilities)
        {
            this.instrumentViewModel = instrumentViewModel;

            // Each capability flag becomes the attribute's Viewable value, which later decides
            // whether a control is made for it.
            preselectorAlignmentAttribute = CreateBooleanAttribute("Preselector Alignment", selfCalStepsToOmitCapabilities.PreselectorAlignmentSupported);
            gainReferenceAttribute = CreateBooleanAttribute("Gain Reference", selfCalStepsToOmitCapabilities.GainReferenceSupported);
            ifFlatnessAttribute = CreateBooleanAttribute("IF Flatness", selfCalStepsToOmitCapabilities.IFFlatnessSupported);
            digitizerSelfCalSupportedAttribute = CreateBooleanAttribute("Digitizer Self Cal", selfCalStepsToOmitCapabilities.DigitizerSelfCalSupported);
            loSelfCalSupportedAttribute = CreateBooleanAttribute("LO Self Cal", selfCalStepsToOmitCapabilities.LOSelfCalSupported);
            amplitudeAccuracyAttribute = CreateBooleanAttribute("Amplitude Accuracy", selfCalStepsToOmitCapabilities.AmplitudeAccuracySupported);
            residualLOPowerAttribute = CreateBooleanAttribute("Residual LO Power", selfCalStepsToOmitCapabilities.ResidualLOPowerSupported);
            imageSuppressionAttribute = CreateBooleanAttribute("Image Supression", selfCalStepsToOmitCapabilities.ImageSuppressionSupported);
            synthesizerAlignmentAttribute = CreateBooleanAttribute("Synthesizer Alignment", selfCalStepsToOmitCapabilities.SynthesizerAlignemntSupported);
            dCOffsetAttribute = CreateBooleanAttribute("DC Offset", selfCalStepsToOmitCapabilities.DCOffsetSupported);

            // Order matters: the list must be built after all ten attributes exist, or it would
            // hold nulls, and the supported list is filtered from it afterwards.
            allStepsToOmitAttributes  =  GetAllStepsToOmitAttribute();
            this.stepsToOmitViewModelAttributes = GetSupportedStepsToOmitViewModelAttributes();
         }
        #endregion Constructor

        #region Properties

        public IEnumerable<IViewModelAttribute> StepsToOmitViewModelAttributes
        {
            get
            {
                // A new group is made on every get, but its children are always the same list
                // built in the constructor.
                IGroupViewModelAttribute stepsToOmitGroup = ViewModelAttributeFactory.CreateGroupViewModelAttribute(
                    Strings.StepsToOmitHeader,
                    false,
                    false,
                    null,
                    new HelpSource());
                stepsToOmitGroup.Children = this.stepsToOmitViewModelAttributes;
                return stepsToOmitGroup.ToEnumerable();
            }
        }

        public SelfCalibrationStepsToOmitParameters SelfCalibrationStepsToOmitParameters
        {
            get
            {
                // Argument order must match the SelfCalibrationStepsToOmitParameters constructor;
                // steps without a control keep false, so a device supporting only DC Offset yields
                // nine false flags plus whatever the user set for DC Offset.
                return new SelfCalibrationStepsToOmitParameters(preselectorAlignmentAttribute.CurrentValue,
                                                                gainReferenceAttribute.CurrentValue,
                                                                ifFlatnessAttribute.CurrentValue,
                                                                digitizerSelfCalSupportedAttribute.CurrentValue,
                                                                loSelfCalSupportedAttribute.CurrentValue,
                                                                amplitudeAccuracyAttribute.CurrentValue,
                                                                residualLOPowerAttribute.CurrentValue,
                                                                imageSuppressionAttribute.CurrentValue,
                                                                synthesizerAlignmentAttribute.CurrentValue,
                                                                dCOffsetAttribute.CurrentValue);
            }
        }
        #endregion

        #region Methods
        private IBooleanAttribute CreateBooleanAttribute(string label, bool viewable)
        {
            // Every step starts unchecked (false), with the same access and update behavior for
            // all of them.
            var BooleanAttribute = AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.UML2, new HelpSource(), false);
            BooleanAttribute.Label = label;
            BooleanAttribute.Viewable = viewable;
            return BooleanAttribute;
        }

        private List<IViewModelAttribute> GetSupportedStepsToOmitViewModelAttributes()
        {
            var results = new List<IViewModelAttribute>();
            // Viewable steps keep the order of allStepsToOmitAttributes; with no supported step
            // the list is empty and the group has no children.
            foreach (var attribute in allStepsToOmitAttributes)
            {
                if (attribute.Viewable)
                {
                    results.Add(attribute.CreateViewModelAttribute(this.instrumentViewModel.Instrument, null));
                }
            }

            return results;
        }

        private IEnumerable<IBooleanAttribute> GetAllStepsToOmitAttribute()
        {
            return new List<IBooleanAttribute> { preselectorAlignmentAttribute, gainReferenceAttribute, ifFlatnessAttribute, digitizerSelfCalSupportedAttribute,
            loSelfCalSupportedAttribute, amplitudeAccuracyAttribute, residualLOPowerAttribute, imageSuppressionAttribute,
            synthesizerAlignmentAttribute, dCOffsetAttribute};
        }
        #endregion
    }
}
