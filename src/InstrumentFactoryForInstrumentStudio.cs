using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.IviDriverIntegration;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{

    /// <summary>
    /// Class representing the instrument factory of the RFmx TaskDocument model for Instrument Studio
    /// </summary>
    [ExportInstrumentFactory(UnlocalizedInstrumentName, typeof(Strings), "RFSigAn", "RFSigAnDescription", "RFInput", typeof(NineGridImages), "resources/images/rfsigan_16x16.png", "resources/ninegridimages/rfsigan_255x100.xml", true, false, RelativeImportance)]
    [PartMetadata("RequiredFeatureToggle", "TaskPanels.EnableRFSigAnInInstrumentStudio")]
    public sealed class InstrumentFactoryForInstrumentStudio : IInstrumentFactory
    {
        /// <summary>
        /// The unlocalized display name of this instrument factory
        /// </summary>
        public const string UnlocalizedInstrumentName = "NationalInstruments.InstrumentFramework.RFSigAn";

        /// <summary>
        /// The relative importance of this instrument in the list of instrument options in Instrument Studio.
        /// This value does not have bearing on any other workflows in Measurement Studio.
        /// This value should be between 0 and 1.
        /// </summary>
        public const double RelativeImportance = 0.1433;

        /// <summary>
        /// Creates the specified instrument.
        /// </summary>
        /// <param name="parameters">The instrument constructor parameters.</param>
        public IInstrument CreateInstrument(InstrumentConstructorParameters parameters)
        {
            (parameters.DriverFactory as IDriverFactory)?.Initialize();
            // The driver factory is initialized before the instrument is built; the "as" cast and
            // "?." make this a no-op when the factory does not implement IDriverFactory or is
            // null. The second constructor argument is passed as null.
            return new Internal.Instrument(parameters, null);
        }
    }
}
