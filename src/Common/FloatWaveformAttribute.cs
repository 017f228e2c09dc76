using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Represents a waveform on an instrument, with value of type float.
    /// </summary>
    [Serializable]
    public class FloatWaveformAttribute : WaveformAttribute<float>, IFloatWaveformAttribute
    {
        /// <summary>
        /// Creates a new instance of the Float Waveform Attribute class.
        /// </summary>   
        /// <param name="accessBehavior">Access types attribute is permitted to.</param>
        /// <param name="updateBehavior">Determines when the attribute will be updated during an instrument session.</param>
        /// <param name="helpSource">Indicates the help file and topic describing the attribute.</param>
        /// <param name="minimum">Indicates minimum allowable value of attribute.</param>
        /// <param name="maximum">Indicates maximum allowable value of attribute.</param>
        /// <param name="units">Units of attribute.</param>
        public FloatWaveformAttribute(
            AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior,
            IHelpSource helpSource,
            float minimum,
            float maximum,
            IUnits units)
            : base(accessBehavior, updateBehavior, helpSource, new NationalInstruments.AnalogWaveform<float>(0), minimum, maximum, units)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatWaveformAttribute"/> class.
        /// </summary>
        /// <param name="that">The attribute to duplicate.</param>
        public FloatWaveformAttribute(FloatWaveformAttribute that)
            : base(that)
        {
        }

        /// <inheritdoc/>
        public virtual IFloatWaveformAttribute Duplicate()
        {
            return new FloatWaveformAttribute(this);
        }

        /// <inheritdoc/>
        protected override void VerifyValueInRange(IEnumerable<float> samples, float minimum, float maximum)
        {
            if (minimum <= float.MinValue && maximum >= float.MaxValue)
            {
                return;
            }

            base.VerifyValueInRange(samples, minimum, maximum);
        }
    }
}
