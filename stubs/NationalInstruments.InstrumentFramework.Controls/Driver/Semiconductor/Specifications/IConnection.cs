// Stand-in for a connection of the pin map: a pin on some sites wired to an instrument channel.
namespace NationalInstruments.Semiconductor.Specifications
{
    /// <summary>
    /// A connection of the pin map between a pin on some sites and a channel of an instrument.
    /// </summary>
    public interface IConnection
    {
        /// <summary>
        /// The connected pin.
        /// </summary>
        IPin Pin { get; }

        /// <summary>
        /// The sites the connection serves.
        /// </summary>
        int[] SiteNumbers { get; }

        /// <summary>
        /// The connected instrument.
        /// </summary>
        IPinMapInstrument Instrument { get; }

        /// <summary>
        /// The connected channel of the instrument.
        /// </summary>
        string Channel { get; }

        /// <summary>
        /// The orientation of the connection's de-embedding table, or null when it has none.
        /// </summary>
        DeembeddingOrientation? DeembeddingOrientation { get; }
    }
}
