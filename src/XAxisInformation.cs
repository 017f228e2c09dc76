using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Immutable structure containing information about an axis (X) in any chart.
    /// </summary>
    public class XAxisInformation : BaseAxisInformation, IXAxisInformation
    {
        /// <summary>
        /// Creates a new instance of <see cref="XAxisInformation"/>
        /// </summary>
        /// <param name="label">
        /// Describes the X value (such as "Frequency").
        /// Cannot be <see langword="null"/>.
        /// </param>
        /// <param name="type">The axis type</param>
        /// <param name="unit">Describes the X units (such as "MHz"). Cannot be <see langword="null"/>.</param>
        /// <param name="valueFormatter">The formatter used to present the X values to the user.</param>
        public XAxisInformation(string label, AxisType type, Units unit, ValueFormatter valueFormatter)
            : base(label, type, unit)
        {
            // Unlike the Y axis, the X axis keeps a fixed formatter chosen at construction, so its
            // formatting does not follow later unit label changes.
            ValueFormatter = valueFormatter;
        }

        /// <inheritdoc />
        public ValueFormatter ValueFormatter { get; }
    }
}
