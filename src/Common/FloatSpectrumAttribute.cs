using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Represents a spectrum on an instrument, with value of type float.
    /// </summary>
    [Serializable]
    public class FloatSpectrumAttribute : SpectrumAttribute<float>, IFloatSpectrumAttribute
    {
        /// <summary>
        /// Creates a new instance of the Float Spectrum Attribute class.
        /// </summary>   
        /// <param name="accessBehavior">Access types attribute is permitted to.</param>
        /// <param name="updateBehavior">Determines when the attribute will be updated during an instrument session.</param>
        /// <param name="helpSource">Indicates the help file and topic describing the attribute.</param>
        /// <param name="minimum">Indicates minimum allowable value of attribute.</param>
        /// <param name="maximum">Indicates maximum allowable value of attribute.</param>
        /// <param name="units">Units of attribute.</param>
        public FloatSpectrumAttribute(
            AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior,
            IHelpSource helpSource,
            float minimum,
            float maximum,
            IUnits units)
            : base(
                accessBehavior,
                updateBehavior,
                helpSource,
                new NationalInstruments.Spectrum<float>(0),
                minimum,
                maximum,
                units)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatSpectrumAttribute"/> class.
        /// </summary>
        /// <param name="that">The attribute to duplicate.</param>
        public FloatSpectrumAttribute(FloatSpectrumAttribute that)
            : base(that)
        {
        }

        /// <inheritdoc/>
        public virtual IFloatSpectrumAttribute Duplicate()
        {
            return new FloatSpectrumAttribute(this);
        }

        /// <inheritdoc/>
        protected override void VerifyValueInRange(NationalInstruments.Spectrum<float> spectrum, float minimum, float maximum)
        {
            if (minimum <= float.MinValue && maximum >= float.MaxValue)
            {
                return;
            }

            base.VerifyValueInRange(spectrum, minimum, maximum);
        }
    }
}
