// Stand-in for the driver layer's double attribute: a host double attribute bound to a setting or result of the
// driver session by its tag.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A double the driver session holds under <see cref="Attribute{T}.Tag"/>: a setting, read-write and clamped to
    /// its range, or a result, read-only. A marker's location is available only while the marker is on.
    /// </summary>
    public sealed class DriverDoubleAttribute : DoubleAttribute, IDriverAttribute, IAttributeDataCapture
    {
        private readonly SessionBinding _session;
        private readonly DriverEnumAttribute _markerType;

        /// <summary>
        /// Creates the attribute with its value before anything is read from the session; a marker's location is given
        /// the marker's type.
        /// </summary>
        public DriverDoubleAttribute(string tag, string label, string grouping, Units units, double minimum, double maximum, double value, bool isResult = false, string selector = null, DriverEnumAttribute markerType = null)
            : base(
                  isResult ? AttributeAccessBehavior.AlwaysReadOnly : AttributeAccessBehavior.MonitorModeReadOnly,
                  isResult ? UpdateBehavior.OnlyMarkItemCleanByDriver : UpdateBehavior.UpdateWhenRunning,
                  new HelpSource(label),
                  minimum,
                  maximum,
                  value,
                  0,
                  null)
        {
            this.Tag = tag;
            this.Label = label;
            this.Grouping = grouping;
            this.Units = UnitsFactory.CreateMetricUnits(units);
            this._session = new SessionBinding(this, selector);
            this._markerType = markerType;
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
        /// Reads the value from the session; a result the session does not hold leaves the value as it is.
        /// </summary>
        public void Query(INI.IDriverOperations driverOperations)
        {
            this._session.Read(driverOperations, value => this.CurrentValue = (double)value);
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
        /// Returns the marker's type for a marker's location, which it shows or hides; else none.
        /// </summary>
        public IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return this._markerType == null ? Enumerable.Empty<IDriverAttribute>() : new IDriverAttribute[] { this._markerType };
        }

        /// <inheritdoc />
        public void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, INI.IDeviceCapabilities deviceCapabilities, INI.IDriverOperations driverOperations)
        {
            this._session.CheckForConfigure(changedAttributes, driverOperations);
        }

        /// <summary>
        /// Makes a marker's location available while the marker is on and not available while it is off.
        /// </summary>
        public void CheckState(IEnumerable<IDriverAttribute> attributes, INI.IDeviceCapabilities deviceCapabilities)
        {
            if (this._markerType?.CurrentValue == (long)MarkerType.Off)
            {
                this.MarkNotAvailable();
            }
            else if (this._markerType != null)
            {
                this.MarkAvailable();
            }
        }

        /// <inheritdoc />
        public void ResetAttribute()
        {
            this.ResetValueToDefault();
            this._session.Reset();
        }

        /// <summary>
        /// Gives the label, the value and the units.
        /// </summary>
        public IScalarDataItem CollectData()
        {
            return new ScalarDataItem(this.Label, this.CurrentValue.ToString(CultureInfo.CurrentCulture), this.Units.UnitsLabel);
        }

        /// <summary>
        /// Clamps the value to the range, as the session does.
        /// </summary>
        protected override double CoerceValue(double value)
        {
            return Math.Clamp(value, this.Minimum, this.Maximum);
        }

        /// <summary>
        /// Copies the other attribute as the host does, with whether its session holds a written value.
        /// </summary>
        protected override void DeepCopyAttribute(Attribute<double> other)
        {
            base.DeepCopyAttribute(other);
            this._session.CopyAuthorship((IDriverAttribute)other);
        }
    }
}
