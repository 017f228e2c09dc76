// Stand-in for the driver layer's enum attribute: a host enum attribute of integer values bound to a setting of the
// driver session by its tag.
using System.Collections.Generic;
using System.Linq;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A read-write choice among named integer values that the driver session holds under
    /// <see cref="Attribute{T}.Tag"/>.
    /// </summary>
    public sealed class DriverEnumAttribute : EnumAttribute<long>, IDriverAttribute, IAttributeDataCapture
    {
        private readonly SessionBinding _session;

        /// <summary>
        /// Creates the attribute with its value before anything is read from the session.
        /// </summary>
        public DriverEnumAttribute(string tag, string label, string grouping, IDictionary<long, string> values, long value, string selector = null)
            : base(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.UpdateWhenRunning, new HelpSource(label), values, value)
        {
            this.Tag = tag;
            this.Label = label;
            this.Grouping = grouping;
            this._session = new SessionBinding(this, selector);
        }

        /// <inheritdoc />
        public string Grouping { get; }

        /// <inheritdoc />
        public bool IsAuthored => this._session.IsAuthored;

        /// <inheritdoc />
        dynamic INI.IDriverAttribute.CurrentValue => this.CurrentValue;

        /// <summary>
        /// Writes the value to the session.
        /// </summary>
        public void Configure(INI.IDriverOperations driverOperations)
        {
            this._session.Write(driverOperations, this.CurrentValue);
        }

        /// <summary>
        /// Reads the value from the session.
        /// </summary>
        public override void Query(INI.IDriverOperations driverOperations)
        {
            this._session.Read(driverOperations, value => this.CurrentValue = (long)value);
        }

        /// <summary>
        /// Reads the value from the session; the session has one part, so every selector reads it.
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

        /// <summary>
        /// Gives the label and the name of the value.
        /// </summary>
        public IScalarDataItem CollectData()
        {
            return new ScalarDataItem(this.Label, this.CurrentValueAsString);
        }
    }
}
