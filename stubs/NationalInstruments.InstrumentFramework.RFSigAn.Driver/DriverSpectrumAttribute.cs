// Stand-in for the driver layer's spectrum attribute: the plug-in's float spectrum attribute bound to a result of the
// driver session by its tag.
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// A read-only spectrum the driver session acquires under <see cref="Attribute{T}.Tag"/>.
    /// </summary>
    public sealed class DriverSpectrumAttribute : FloatSpectrumAttribute, IDriverAttribute
    {
        private readonly SessionBinding _session;

        /// <summary>
        /// Creates the attribute, empty until a spectrum is read from the session.
        /// </summary>
        public DriverSpectrumAttribute(string tag, string label, string grouping)
            : base(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.OnlyMarkItemCleanByDriver, new HelpSource(label), float.MinValue, float.MaxValue, UnitsFactory.CreateMetricUnits(INI.Units.dBm))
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
        /// Does nothing: a result is not written to the session.
        /// </summary>
        public void Configure(INI.IDriverOperations driverOperations)
        {
        }

        /// <summary>
        /// Reads the spectrum from the session; when the session holds none the value is left as it is.
        /// </summary>
        public void Query(INI.IDriverOperations driverOperations)
        {
            this._session.Read(driverOperations, value => this.CurrentValue = (Spectrum<float>)value);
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

        /// <summary>
        /// Does nothing: a result is not written to the session.
        /// </summary>
        public void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, INI.IDeviceCapabilities deviceCapabilities, INI.IDriverOperations driverOperations)
        {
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
