using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Represents an array of spectrums on an instrument,  with each element representing the value of a float
    /// spectrum attribute.
    /// </summary>
    [Serializable]
    public class FloatSpectrumArrayAttribute : SpectrumArrayAttribute<float>, IFloatSpectrumArrayAttribute
    {
        /// <summary>
        /// Creates a new instance of the Float Spectrum Array Attribute class.
        /// </summary>   
        /// <param name="accessBehavior">Access types attribute is permitted to.</param>
        /// <param name="updateBehavior">Determines when the attribute will be updated during an instrument session.</param>
        /// <param name="helpSource">Indicates the help file and topic describing the attribute.</param>
        public FloatSpectrumArrayAttribute(
            AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior,
            IHelpSource helpSource)
            : base(accessBehavior, updateBehavior, helpSource, new NationalInstruments.Spectrum<float>[0])
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatSpectrumArrayAttribute"/> class.
        /// </summary>
        /// <param name="that">The attribute to duplicate.</param>
        public FloatSpectrumArrayAttribute(FloatSpectrumArrayAttribute that)
            : base(that)
        {
        }

        /// <inheritdoc/>
        public override IArrayAttribute<NationalInstruments.Spectrum<float>> Duplicate()
        {
            return new FloatSpectrumArrayAttribute(this);
        }
    }
}
