using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Common
{
    /// <summary>
    /// Represents an array of waveforms on an instrument, with each element representing the value of a float
    /// waveform attribute.
    /// </summary>
    [Serializable]
    public class FloatWaveformArrayAttribute : WaveformArrayAttribute<float>, IFloatWaveformArrayAttribute
    {
        /// <summary>
        /// Creates a new instance of the Float Waveform Array Attribute class.
        /// </summary>   
        /// <param name="accessBehavior">Access types attribute is permitted to.</param>
        /// <param name="updateBehavior">Determines when the attribute will be updated during an instrument session.</param>
        /// <param name="helpSource">Indicates the help file and topic describing the attribute.</param>
        /// <param name="plotLegendLabels">The strings to use in the legend when this attribute's data is plotted.</param>
        public FloatWaveformArrayAttribute(
            AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior,
            IHelpSource helpSource,
            IEnumerable<string> plotLegendLabels)
            : base(accessBehavior, updateBehavior, helpSource, new NationalInstruments.AnalogWaveform<float>[0])
        {
            PlotLegendLabels = plotLegendLabels;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatWaveformArrayAttribute"/> class.
        /// </summary>
        /// <param name="that">The attribute to duplicate.</param>
        public FloatWaveformArrayAttribute(FloatWaveformArrayAttribute that)
            : base(that)
        {
            PlotLegendLabels = that.PlotLegendLabels;
        }

        /// <summary>
        /// Gets the strings to use in the legend when this attribute's data is plotted.
        /// </summary>
        public IEnumerable<string> PlotLegendLabels { get; }

        /// <inheritdoc/>
        public override IArrayAttribute<NationalInstruments.AnalogWaveform<float>> Duplicate()
        {
            return new FloatWaveformArrayAttribute(this);
        }
    }
}
