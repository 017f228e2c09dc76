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
        /// <summary>
        /// Creates the attribute with its value before anything is read from the session.
        /// </summary>
        public DriverEnumAttribute(string tag, string label, string grouping, IDictionary<long, string> values, long value, string selector = null)
            : base(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.UpdateWhenRunning, new HelpSource(label), values, value)
        {
            this.Tag = tag;
            this.Label = label;
            this.Grouping = grouping;
            this.Selector = selector;
        }

        /// <inheritdoc />
        public string Grouping { get; }

        /// <summary>
        /// Gets the part of the session that holds the attribute, such as one marker, or null for the whole mode.
        /// </summary>
        public string Selector { get; }

        /// <inheritdoc />
        public bool IsAuthored { get; private set; }

        /// <inheritdoc />
        dynamic INI.IDriverAttribute.CurrentValue => this.CurrentValue;

        /// <summary>
        /// Writes the value to the session.
        /// </summary>
        public void Configure(INI.IDriverOperations driverOperations)
        {
            ((DriverOperations)driverOperations).Write(this.Tag, this.CurrentValue, this.Selector);
            this.IsAuthored = true;
        }

        /// <summary>
        /// Reads the value from the session.
        /// </summary>
        public override void Query(INI.IDriverOperations driverOperations)
        {
            var session = (DriverOperations)driverOperations;
            if (session.TryRead(this.Tag, out var value, this.Selector))
            {
                this.CurrentValue = (long)value;
                this.IsAuthored = session.IsWritten(this.Tag, this.Selector);
            }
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
            this.IsAuthored = ((DriverOperations)driverOperations).IsWritten(this.Tag, this.Selector);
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
            if (changedAttributes.Contains(this) && this.Access == AttributeAccess.ReadWrite)
            {
                this.Configure(driverOperations);
            }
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
            this.IsAuthored = false;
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
