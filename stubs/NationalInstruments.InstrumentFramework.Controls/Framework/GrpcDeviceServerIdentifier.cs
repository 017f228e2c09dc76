// Stand-in for the host framework's identifier of the device server an instrument talks to.
namespace NationalInstruments.InstrumentFramework
{
    using System;

    /// <summary>
    /// Identifies a device server by its address.
    /// </summary>
    public sealed class GrpcDeviceServerIdentifier
    {
        /// <summary>
        /// Initializes a new instance; without an address it names the local server, "localhost".
        /// </summary>
        public GrpcDeviceServerIdentifier(string address = null)
        {
            this.Address = string.IsNullOrEmpty(address) ? "localhost" : address;
        }

        /// <summary>
        /// Gets the server address.
        /// </summary>
        public string Address { get; }

        /// <summary>
        /// Gets a value indicating whether the server runs on another machine.
        /// </summary>
        public bool IsRemote => !string.IsNullOrEmpty(this.Address) && !string.Equals(this.Address, "localhost", StringComparison.OrdinalIgnoreCase);

        /// <inheritdoc />
        public override string ToString()
        {
            return this.Address;
        }
    }
}
