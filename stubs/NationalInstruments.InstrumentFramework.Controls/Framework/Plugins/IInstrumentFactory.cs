// Stand-in for the host framework's instrument factory contract.
namespace NationalInstruments.InstrumentFramework.Plugins
{
    /// <summary>
    /// Creates instruments of one kind.
    /// </summary>
    public interface IInstrumentFactory
    {
        /// <summary>
        /// Creates an instrument.
        /// </summary>
        IInstrument CreateInstrument(InstrumentConstructorParameters parameters);
    }
}
