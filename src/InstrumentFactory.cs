using NationalInstruments;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RF.Plugins;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Defines that InstrumentFactory in the context of VI Package Manager and the Configuration User Interface.
    /// </summary>
    [ExportInstrumentFactory(UnlocalizedInstrumentName,
                             typeof(Strings),
                             "RFSigAn",
                             "RFSigAnDescription",
                             "RFInput",
                             typeof(RFSigAn.Resources.NineGridImages),
                             "resources/images/rfsigan_16x16.png",
                             "resources/ninegridimages/rfsigan_255x100.xml",
                             true,
                             false,
                             RelativeImportance,
                             PanelPresentation.ConfigurableInteractive,
                             ExpansionSupportType.DefaultExpansionSupport,
                             true,
                             true)]
    public sealed class InstrumentFactory : IInstrumentFactory
    {
        /// <summary>
        /// Unlocalized name of the instrument inside Systems Definition.
        /// </summary>
        public const string UnlocalizedInstrumentName = "NationalInstruments.InstrumentFramework.RFSigAn";

        /// <summary>
        /// The Relative Importance of the instrument relative to all others. If not set, this value is treated as zero.
        /// </summary>
        public const double RelativeImportance = 0.1433;

        /// <summary>
        /// Creates the instrument.
        /// </summary>
        public IInstrument CreateInstrument(InstrumentConstructorParameters parameters)
        {
            // Only driver factories that implement IDriverFactory are initialized with the server;
            // any other factory is passed on untouched.
            if (parameters.DriverFactory is IDriverFactory driverFactory)
            {
                driverFactory.Initialize(parameters.Server);
            }
            // The instrument is built after the driver factory has been initialized, so it gets a
            // factory already bound to the server.
            return new Internal.Instrument(parameters);
        }
    }
}
