// Stand-in for the host framework's list of the devices an instrument targets.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;

    /// <summary>
    /// The devices an instrument targets.
    /// </summary>
    public sealed class DeviceListInformation
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DeviceListInformation(IEnumerable<DeviceIdentifier> deviceIdentifiers, IEnumerable<DeviceIdentificationInformation> deviceIdentificationInformations)
        {
            this.DeviceIdentifiers = deviceIdentifiers;
            this.DeviceIdentificationInformations = deviceIdentificationInformations;
        }

        /// <summary>
        /// Gets the identifiers of the devices.
        /// </summary>
        public IEnumerable<DeviceIdentifier> DeviceIdentifiers { get; }

        /// <summary>
        /// Gets the identification records of the devices.
        /// </summary>
        public IEnumerable<DeviceIdentificationInformation> DeviceIdentificationInformations { get; }
    }
}
