// Stand-in for the driver layer's factory that the host hands to the instrument: it is bound to a device server
// and creates the driver session.
using NationalInstruments.Core;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Creates the driver session on the server given to <see cref="Initialize"/>. The driver keeps no attribute
    /// factory, exception translator or name validator of its own, so the factory stands for those empty contracts.
    /// </summary>
    public sealed class DriverFactory : IDriverFactory, IDriverAttributeFactory, IExceptionTranslator, INameValidator
    {
        /// <summary>
        /// Gets the server the factory was initialized with.
        /// </summary>
        public GrpcDeviceServerIdentifier Server { get; private set; }

        /// <summary>
        /// Gets null: the driver offers no session utility.
        /// </summary>
        public object DriverUtility => null;

        /// <inheritdoc />
        public void Initialize(GrpcDeviceServerIdentifier server)
        {
            this.Server = server;
        }

        /// <inheritdoc />
        public string GetDriverName()
        {
            return "RFSigAn Driver";
        }

        /// <summary>
        /// Creates a session on the server.
        /// </summary>
        public INI.IDriverOperations CreateDriverOperations()
        {
            return new DriverOperations(this.Server);
        }

        /// <inheritdoc />
        public IDriverAttributeFactory CreateDriverAttributeFactory()
        {
            return this;
        }

        /// <inheritdoc />
        public IExceptionTranslator CreateDriverExceptionTranslator()
        {
            return this;
        }

        /// <inheritdoc />
        public INameValidator CreateNameValidator()
        {
            return this;
        }
    }
}
