// Stand-in for a connection of a loaded pin map: a pin on some sites wired to an instrument channel.
namespace NationalInstruments.Semiconductor.Specifications
{
    /// <summary>
    /// A connection of the loaded pin map, which is its own pin and instrument: the pin by name, the instrument by its
    /// resource name.
    /// </summary>
    public sealed class Connection(string pin, int[] siteNumbers, string instrument, string channel) : IConnection, IPin, IPinMapInstrument
    {
        /// <inheritdoc/>
        public IPin Pin => this;

        /// <inheritdoc/>
        public int[] SiteNumbers => siteNumbers;

        /// <inheritdoc/>
        public IPinMapInstrument Instrument => this;

        /// <inheritdoc/>
        public string Channel => channel;

        /// <inheritdoc/>
        public DeembeddingOrientation? DeembeddingOrientation => null;

        /// <inheritdoc/>
        public string Name => pin;

        /// <inheritdoc/>
        public string GetResourceName() => instrument;
    }
}
