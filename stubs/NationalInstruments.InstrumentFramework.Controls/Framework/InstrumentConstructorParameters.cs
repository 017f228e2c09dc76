// Stand-in for the host framework's parameters handed to an instrument factory.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// What the host hands to an instrument it creates.
    /// </summary>
    public sealed class InstrumentConstructorParameters
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public InstrumentConstructorParameters(IDriverFactory driverFactory, GrpcDeviceServerIdentifier server, IDeviceManager deviceManager)
        {
            this.DriverFactory = driverFactory;
            this.Server = server;
            this.DeviceManager = deviceManager;
        }

        /// <summary>
        /// Gets the factory of the driver layer.
        /// </summary>
        public IDriverFactory DriverFactory { get; }

        /// <summary>
        /// Gets the device server the instrument talks to.
        /// </summary>
        public GrpcDeviceServerIdentifier Server { get; }

        /// <summary>
        /// Gets the devices the host knows.
        /// </summary>
        public IDeviceManager DeviceManager { get; }
    }
}
