using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     An <see cref="IArrayAttribute{TItem}"/> whose underlying data is a type that has <see cref="PointWaveform"/> as a raw type (i.e. a List<PointWaveform>)
    ///     that is settable from the driver nodes and gettable from the host UI.
    /// </summary>
    public class PointWaveformArrayAttribute : ArrayAttribute<PointWaveform>, IPointWaveformArrayAttribute
    {
        /// <summary>
        /// Instantiates a <see cref="PointWaveformArrayAttribute"/>.
        /// </summary>
        /// <param name="accessBehavior">Specifies the read and write access behavior of a driver attribute.</param>
        /// <param name="updateBehavior">Specifies when an attribute update becomes effective.</param>
        /// <param name="helpSource">Specifies the context-sensitive help associated with this attribute.</param>
        /// <param name="plotLegendLabels">Labels associated with plots to be displayed in a plot legend.</param>
        public PointWaveformArrayAttribute(
            AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior,
            IHelpSource helpSource,
            IEnumerable<string> plotLegendLabels)
            : base(accessBehavior, updateBehavior, helpSource, new PointWaveform[0], true)
        {
            // The labels are kept as the passed sequence, so a lazy sequence is evaluated again
            // each time it is read.
            PlotLegendLabels = plotLegendLabels;
        }

        /// <summary>
        /// Labels associated with plots to be displayed in a plot legend.
        /// </summary>
        public IEnumerable<string> PlotLegendLabels { get; }

        /// <summary>
        ///     Change the data in this attribute.
        /// </summary>
        /// <param name="newValue">updated array of waveforms to be stored in the attribute</param>
        public void UpdateData(IEnumerable<PointWaveform> newValue)
        {
            // An array that is passed in is stored as it is, without a copy, so later changes the
            // caller makes to it reach the attribute; any other sequence is materialized once
            // here.
            ChangeBackingStore(newValue as PointWaveform[] ?? newValue.ToArray());
        }
    }
}
