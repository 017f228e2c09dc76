using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Represents an array of waveforms on an instrument, with each element representing the value of a arbitrary type
    /// waveform attribute.
    /// </summary>
    /// <typeparam name="TSampleType">The type of the sample in the waveform.</typeparam>
    public abstract class WaveformArrayAttribute<TSampleType> :
        ArrayAttribute<NationalInstruments.AnalogWaveform<TSampleType>>
        where TSampleType : struct, IComparable<TSampleType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WaveformArrayAttribute{TSampleType}"/> class.
        /// </summary>
        /// <param name="accessBehavior">Access types attribute is permitted to.</param>
        /// <param name="updateBehavior">Determines when the attribute will be updated during an instrument session.</param>
        /// <param name="helpSource">Indicates the help file and topic describing the attribute.</param>
        /// <param name="value">Current value of attribute.</param>
        protected WaveformArrayAttribute(
            AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior,
            IHelpSource helpSource,
            NationalInstruments.AnalogWaveform<TSampleType>[] value)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WaveformArrayAttribute{TSampleType}"/> class.
        /// </summary>
        /// <param name="that">The attribute to duplicate.</param>
        protected WaveformArrayAttribute(WaveformArrayAttribute<TSampleType> that)
            : base(that)
        {
        }

        /// <summary>
        /// Changes the underlying store to the given array of waveforms.
        /// </summary>
        /// <param name="newValue">New underlying array of waveforms.</param>
        public void UpdateWaveform(NationalInstruments.AnalogWaveform<TSampleType>[] newValue)
        {
            base.ChangeBackingStore(newValue);
        }
    }
}
