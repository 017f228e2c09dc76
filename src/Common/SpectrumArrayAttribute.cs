using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Represents an array of spectrums on an instrument,  with each element representing the value of a arbitrary type spectrum attribute.
    /// </summary>
    /// <typeparam name="TSampleType">The type of the sample in the spectrum.</typeparam>
    public abstract class SpectrumArrayAttribute<TSampleType> :
        ArrayAttribute<NationalInstruments.Spectrum<TSampleType>>
        where TSampleType : struct, IComparable<TSampleType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpectrumArrayAttribute{TSampleType}"/> class.
        /// </summary>
        /// <param name="accessBehavior">Access types attribute is permitted to.</param>
        /// <param name="updateBehavior">Determines when the attribute will be updated during an instrument session.</param>
        /// <param name="helpSource">Indicates the help file and topic describing the attribute.</param>
        /// <param name="value">Current value of attribute.</param>
        protected SpectrumArrayAttribute(
            AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior,
            IHelpSource helpSource,
            NationalInstruments.Spectrum<TSampleType>[] value)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpectrumArrayAttribute{TSampleType}"/> class.
        /// </summary>
        /// <param name="that">The attribute to duplicate.</param>
        protected SpectrumArrayAttribute(SpectrumArrayAttribute<TSampleType> that)
            : base(that)
        {
        }

        /// <summary>
        /// Changes the underlying store to the given array of spectrums.
        /// </summary>
        /// <param name="newValue">New underlying array of spectrums.</param>
        public void UpdateSpectrum(NationalInstruments.Spectrum<TSampleType>[] newValue)
        {
            base.ChangeBackingStore(newValue);
        }
    }
}
