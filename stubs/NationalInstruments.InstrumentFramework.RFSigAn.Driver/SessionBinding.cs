// Stand-in for the driver layer's tie between a driver attribute and the setting or result of the driver session it
// stands for, shared by the driver attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Writes and reads an attribute's value in the driver session under the attribute's
    /// <see cref="INI.IAttribute.Tag"/>, in the part a selector names, and keeps whether the session holds a written
    /// value for it.
    /// </summary>
    internal sealed class SessionBinding
    {
        private readonly IDriverAttribute _attribute;
        private readonly string _selector;

        /// <summary>
        /// Ties the attribute to the session; <paramref name="selector"/> names the part that holds it, such as one
        /// marker, or is null for the whole mode.
        /// </summary>
        public SessionBinding(IDriverAttribute attribute, string selector = null)
        {
            this._attribute = attribute;
            this._selector = selector;
        }

        /// <summary>
        /// Gets whether the session holds a written value, so the value is no longer the driver default.
        /// </summary>
        public bool IsAuthored { get; private set; }

        /// <summary>
        /// Writes the value to the session.
        /// </summary>
        public void Write(INI.IDriverOperations driverOperations, object value)
        {
            ((DriverOperations)driverOperations).Write(this._attribute.Tag, value, this._selector);
            if (!this.IsAuthored)
            {
                // Marked changed, the attribute is copied to the panel's attribute with its authorship.
                this.IsAuthored = true;
                this._attribute.MarkDirty();
            }
        }

        /// <summary>
        /// Reads the value from the session and hands it to <paramref name="assign"/>; a value the session does not
        /// hold leaves the attribute as it is.
        /// </summary>
        public void Read(INI.IDriverOperations driverOperations, Action<object> assign)
        {
            var session = (DriverOperations)driverOperations;
            if (session.TryRead(this._attribute.Tag, out var value, this._selector))
            {
                assign(value);
                this.IsAuthored = session.IsWritten(this._attribute.Tag, this._selector);
            }
        }

        /// <summary>
        /// Asks the session whether it holds a written value.
        /// </summary>
        public void QueryAuthorship(INI.IDriverOperations driverOperations)
        {
            this.IsAuthored = ((DriverOperations)driverOperations).IsWritten(this._attribute.Tag, this._selector);
        }

        /// <summary>
        /// Takes over whether the session holds a written value for another attribute, as a copy of it.
        /// </summary>
        public void CopyAuthorship(IDriverAttribute other)
        {
            this.IsAuthored = other.IsAuthored;
        }

        /// <summary>
        /// Writes the attribute through its <see cref="INI.IDriverAttribute.Configure"/> when it is among the changed
        /// attributes and may be written.
        /// </summary>
        public void CheckForConfigure(IEnumerable<IDriverAttribute> changedAttributes, INI.IDriverOperations driverOperations)
        {
            if (changedAttributes.Contains(this._attribute) && this._attribute.Access == AttributeAccess.ReadWrite)
            {
                this._attribute.Configure(driverOperations);
            }
        }

        /// <summary>
        /// Forgets the written value, as after a reset of the attribute.
        /// </summary>
        public void Reset()
        {
            this.IsAuthored = false;
        }
    }
}
