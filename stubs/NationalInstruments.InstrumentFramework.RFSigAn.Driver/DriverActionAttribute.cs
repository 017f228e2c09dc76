// Stand-in for the driver layer's action attribute: a host action attribute whose action the driver session performs
// when the attribute is written, such as setting the reference level from the last peak.
using System.Collections.Generic;
using System.Linq;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// An action of the driver session under <see cref="Attribute{T}.Tag"/>. Running it marks the attribute changed, so
    /// the instrument's update writes it and the session performs it; the instrument then resumes.
    /// </summary>
    public sealed class DriverActionAttribute : ActionAttribute, IDriverAttribute
    {
        private readonly SessionBinding _session;

        /// <summary>
        /// Creates the action.
        /// </summary>
        public DriverActionAttribute(string tag, string label, string grouping)
            : base(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.UpdateWhenRunning, new HelpSource(label), null, ActionBehavior.ExecuteThenResume)
        {
            this.Tag = tag;
            this.Label = label;
            this.Grouping = grouping;
            this._session = new SessionBinding(this);
            this.ChangeBackingStore(this.MarkDirty);
        }

        /// <inheritdoc />
        public string Grouping { get; }

        /// <summary>
        /// Gets false: the session performs the action and keeps nothing of it.
        /// </summary>
        public bool IsAuthored => false;

        /// <inheritdoc />
        dynamic INI.IDriverAttribute.CurrentValue => this.CurrentValue;

        /// <summary>
        /// Has the session perform the action.
        /// </summary>
        public void Configure(INI.IDriverOperations driverOperations)
        {
            this._session.Write(driverOperations, true);
        }

        /// <summary>
        /// Does nothing: the session keeps nothing of the action to read.
        /// </summary>
        public void Query(INI.IDriverOperations driverOperations)
        {
        }

        /// <summary>
        /// Does nothing: the session keeps nothing of the action to read.
        /// </summary>
        public void Query(INI.IDriverOperations driverOperations, string selector)
        {
        }

        /// <summary>
        /// Does nothing: the session keeps nothing of the action to read.
        /// </summary>
        public void QueryUnvalidated(INI.IDriverOperations driverOperations)
        {
        }

        /// <summary>
        /// Does nothing: the session keeps nothing of the action.
        /// </summary>
        public void QueryAuthorship(IDriverOperations driverOperations)
        {
        }

        /// <summary>
        /// Returns none: no other attribute shows or hides this one.
        /// </summary>
        public IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        /// <summary>
        /// Has the session perform the action when it was run since the last update.
        /// </summary>
        public void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, INI.IDeviceCapabilities deviceCapabilities, INI.IDriverOperations driverOperations)
        {
            this._session.CheckForConfigure(changedAttributes, driverOperations);
        }

        /// <summary>
        /// Does nothing: the action depends on no other attribute.
        /// </summary>
        public void CheckState(IEnumerable<IDriverAttribute> attributes, INI.IDeviceCapabilities deviceCapabilities)
        {
        }

        /// <summary>
        /// Does nothing: the action has no value to reset.
        /// </summary>
        public void ResetAttribute()
        {
        }
    }
}
