using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents a driver attribute.
    /// </summary>
    public interface IDriverAttribute : INI.IDriverAttribute
    {
        /// <summary>
        /// Gets a boolean indicating whether or not the value has been queried (or set) from/to the driver (meaning it's not the default value)
        /// </summary>
        bool IsAuthored { get; }

        /// <summary>
        /// Queries the attribute at a lower level than usual.
        /// </summary>
        void QueryUnvalidated(INI.IDriverOperations driverOperations);

        /// <summary>
        /// Asks the driver whether this attribute holds a set value, which is what IsAuthored
        /// reports afterwards.
        /// </summary>
        void QueryAuthorship(IDriverOperations driverOperations);

        /// <summary>
        /// Returns the attributes among those given whose value changes alter this attribute's
        /// visibility.
        /// </summary>
        IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes);
        /// <summary>
        /// Pushes this attribute to the driver when it is among the changed attributes; the full
        /// set and the capabilities let it consult related attributes first.
        /// </summary>
        void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, INI.IDeviceCapabilities deviceCapabilities, INI.IDriverOperations driverOperations);
        void CheckState(IEnumerable<IDriverAttribute> attributes, INI.IDeviceCapabilities deviceCapabilities);
        /// <summary>
        /// Returns the attribute to its unauthored default state, so IsAuthored is expected to read
        /// false until it is queried or set again.
        /// </summary>
        void ResetAttribute();
    }
}
