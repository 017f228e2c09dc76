// Stand-in for the driver layer's double array attribute: a host double array attribute bound to a setting of the
// driver session by its tag, such as a list of frequencies, shown in the settings panel in the plug-in's array editor.
using System.Collections.Generic;
using System.Linq;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A read-write array of doubles the driver session holds under <see cref="Attribute{T}.Tag"/>, each element in
    /// its range.
    /// </summary>
    public sealed class DriverDoubleArrayAttribute : DoubleArrayAttribute, IDriverAttribute, ICustomVisualAttribute
    {
        private readonly SessionBinding _session;

        /// <summary>
        /// Creates the attribute with its value before anything is read from the session; a new element is
        /// <paramref name="defaultArrayElement"/>.
        /// </summary>
        public DriverDoubleArrayAttribute(string tag, string label, string grouping, double minimum, double maximum, double[] value, double defaultArrayElement)
            : base(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.UpdateWhenRunning, new HelpSource(label), value, defaultArrayElement, minimum, maximum, null)
        {
            this.Tag = tag;
            this.Label = label;
            this.Grouping = grouping;
            this._session = new SessionBinding(this);
        }

        /// <inheritdoc />
        public string Grouping { get; }

        /// <inheritdoc />
        public bool IsAuthored => this._session.IsAuthored;

        /// <summary>
        /// Gets the strategy that shows the array in the plug-in's array editor, one element per row.
        /// </summary>
        public ICustomVisualStrategy CustomVisualStrategy => new DoubleArrayAttributeCustomVisualStrategy();

        /// <inheritdoc />
        dynamic INI.IDriverAttribute.CurrentValue => this.CurrentValue;

        /// <summary>
        /// Writes the array to the session.
        /// </summary>
        public void Configure(INI.IDriverOperations driverOperations)
        {
            this._session.Write(driverOperations, this.CurrentValue);
        }

        /// <summary>
        /// Reads the array from the session.
        /// </summary>
        public void Query(INI.IDriverOperations driverOperations)
        {
            this._session.Read(driverOperations, value => this.CurrentValue = (double[])value);
        }

        /// <summary>
        /// Reads the array from the session; the session has one part, so every selector reads it.
        /// </summary>
        public void Query(INI.IDriverOperations driverOperations, string selector)
        {
            this.Query(driverOperations);
        }

        /// <inheritdoc />
        public void QueryUnvalidated(INI.IDriverOperations driverOperations)
        {
            this.Query(driverOperations);
        }

        /// <inheritdoc />
        public void QueryAuthorship(IDriverOperations driverOperations)
        {
            this._session.QueryAuthorship(driverOperations);
        }

        /// <summary>
        /// Returns none: no other attribute shows or hides this one.
        /// </summary>
        public IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        /// <inheritdoc />
        public void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, INI.IDeviceCapabilities deviceCapabilities, INI.IDriverOperations driverOperations)
        {
            this._session.CheckForConfigure(changedAttributes, driverOperations);
        }

        /// <summary>
        /// Does nothing: the attribute depends on no other attribute.
        /// </summary>
        public void CheckState(IEnumerable<IDriverAttribute> attributes, INI.IDeviceCapabilities deviceCapabilities)
        {
        }

        /// <inheritdoc />
        public void ResetAttribute()
        {
            this.ResetValueToDefault();
            this._session.Reset();
        }
    }
}
