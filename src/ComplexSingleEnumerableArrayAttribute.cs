using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Plugin;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents a complex enumerable array attribute.
    /// </summary>
    public class ComplexSingleEnumerableArrayAttribute : ArrayAttribute<GenericWaveform<ComplexSingle>>, IComplexSingleEnumerableArrayAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComplexSingleEnumerableArrayAttribute"/> class.
        /// </summary>
        /// <param name="accessBehavior">Specifies the initial Access behavior of the attribute.</param>
        /// <param name="updateBehavior">Specifies the initial Update behavior of the attribute.</param>
        /// <param name="helpSource">The <see cref="IHelpSource"/> object associated with this attribute. The default is null.</param>
        /// <param name="plotLegendLabels">The strings to use in the legend when this attribute's data is plotted</param>
        public ComplexSingleEnumerableArrayAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, IEnumerable<string> plotLegendLabels)
            : base(accessBehavior, updateBehavior, helpSource, new GenericWaveform<ComplexSingle>[] {}, true)
        {
            // The labels are stored by reference and never copied or enumerated here, so a lazy
            // sequence is re-evaluated each time the legend reads it, and a null argument is kept
            // as null.
            PlotLegendLabels = plotLegendLabels;
        }

        /// <summary>
        /// Gets the strings to use in the legend when this attribute's data is plotted.
        /// </summary>
        public IEnumerable<string> PlotLegendLabels { get; private set; }

        /// <summary>
        /// Replaces the whole stored array with the new waveforms; the starting value is an empty
        /// array rather than null.
        /// </summary>
        public void UpdateData(IEnumerable<GenericWaveform<ComplexSingle>> newValue)
        {
            // An array argument is handed over as is, with no copy, so later writes to it by the
            // caller show up in the attribute; any other sequence is materialized once with
            // ToArray. A null argument throws from ToArray.
            ChangeBackingStore(newValue as GenericWaveform<ComplexSingle>[] ?? newValue.ToArray());
        }
    }
}
