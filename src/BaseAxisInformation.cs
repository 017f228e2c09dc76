/*
 * Stores the fixed type and unit of an axis and gets its label from a label strategy. A plain
 * string label is wrapped in a DefaultLabelStrategy, so both constructors end in the same state.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Base axis information
    /// </summary>
    public abstract class BaseAxisInformation : IAxisInformation
    {
        private readonly ILabelStrategy _labelStrategy;

        /// <summary>
        /// Constructor
        /// </summary>
        protected BaseAxisInformation(string label, AxisType type, Units unit) : this(new DefaultLabelStrategy(label), type, unit)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected BaseAxisInformation(ILabelStrategy labelStrategy, AxisType type, Units unit)
        {
            Type = type;
            Unit = unit;
            _labelStrategy = labelStrategy;
        }

        /// <inheritdoc />
        public string Label
        {
            // The label is asked from the strategy on every read, not cached when the object is
            // built.
            get { return _labelStrategy.GetLabel(); }
        }

        /// <inheritdoc />
        public AxisType Type { get; }

        /// <inheritdoc />
        public Units Unit { get; }
    }
}
