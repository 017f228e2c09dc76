// Stand-in for the driver layer's port attribute: a host enum attribute of ports bound by its tag to the port
// name the driver session holds.
using System.Collections.Generic;
using System.Linq;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A read-write choice among the device's ports; the driver session holds the port's name under
    /// <see cref="Attribute{T}.Tag"/>.
    /// </summary>
    public sealed class DriverPortAttribute : EnumAttribute<Port>, IDriverAttribute, IAttributeDataCapture
    {
        private readonly SessionBinding _session;

        /// <summary>
        /// Creates the attribute with its value before anything is read from the session.
        /// </summary>
        public DriverPortAttribute(string tag, string label, string grouping, IEnumerable<string> portNames, string value)
            : base(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.UpdateWhenRunning, new HelpSource(label), portNames.ToDictionary(name => new Port(name), name => name), new Port(value))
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

        /// <inheritdoc />
        dynamic INI.IDriverAttribute.CurrentValue => this.CurrentValue;

        /// <summary>
        /// Writes the port's name to the session.
        /// </summary>
        public void Configure(INI.IDriverOperations driverOperations)
        {
            this._session.Write(driverOperations, this.CurrentValue.PortName);
        }

        /// <summary>
        /// Reads the port's name from the session and selects that port.
        /// </summary>
        public override void Query(INI.IDriverOperations driverOperations)
        {
            this._session.Read(driverOperations, value => this.CurrentValue = this.SupportedEnumValueInformationPairs.Keys.First(port => port.PortName == (string)value));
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
        /// Gives the label and the port's name.
        /// </summary>
        public IScalarDataItem CollectData()
        {
            return new ScalarDataItem(this.Label, this.CurrentValue.PortName);
        }
    }
}
