// Stand-in for the host control library's description of an angular scale.
using NationalInstruments.Controls.Data;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// The range, direction and tick symbol of an angular scale, and the mapper that places angles on it.
    /// </summary>
    public abstract class AngularScaleKind
    {
        /// <summary>
        /// Gets the scale of a full turn in degrees, 0° to 360°.
        /// </summary>
        public static AngularScaleKind Degrees { get; } = new CustomAngularScaleKind("Degrees", 0, 360, "°", false);

        /// <summary>
        /// Gets the name of the scale kind.
        /// </summary>
        public virtual string Name => this.GetType().Name;

        /// <summary>
        /// Gets the angles the scale spans.
        /// </summary>
        public abstract Range<double> Range { get; }

        /// <summary>
        /// Gets a value indicating whether angles run in the inverted direction.
        /// </summary>
        public abstract bool IsInverted { get; }

        /// <summary>
        /// Gets the symbol shown after tick values.
        /// </summary>
        public abstract string TickSymbol { get; }

        /// <summary>
        /// Creates a scale kind spanning the given angles.
        /// </summary>
        public static AngularScaleKind CreateCustomScaleKind(double minimum, double maximum, string tickSymbol, bool isInverted)
        {
            return new CustomAngularScaleKind(minimum + tickSymbol + " to " + maximum + tickSymbol, minimum, maximum, tickSymbol, isInverted);
        }

        /// <summary>
        /// Creates the mapper that places angles of this scale at relative positions.
        /// </summary>
        public abstract IRangeDataMapper<double> CreateDataMapper();

        /// <summary>
        /// A scale kind made from a range, direction and tick symbol.
        /// </summary>
        private sealed class CustomAngularScaleKind : AngularScaleKind
        {
            private readonly string name;

            public CustomAngularScaleKind(string name, double minimum, double maximum, string tickSymbol, bool isInverted)
            {
                this.name = name;
                this.Range = new Range<double>(minimum, maximum);
                this.TickSymbol = tickSymbol;
                this.IsInverted = isInverted;
            }

            public override string Name => this.name;

            public override Range<double> Range { get; }

            public override bool IsInverted { get; }

            public override string TickSymbol { get; }

            public override IRangeDataMapper<double> CreateDataMapper()
            {
                return new AngularDataMapper(this.Range, this.IsInverted);
            }
        }
    }
}
