using System.Collections.Generic;
using NationalInstruments.Controls;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Represents the configuration of a graph.
    /// </summary>
    public interface IGraphConfiguration
    {
        /// <summary>
        /// Gets or sets the range of the Y axis.
        /// </summary>
        Range<double> YAxisRange { get; set; }

        /// <summary>
        /// Gets the X axis configuration.
        /// </summary>
        IXAxisGraphConfiguration XAxisGraphConfiguration { get; }

        /// <summary>
        /// Resets the configuration to its default values.
        /// </summary>
        void ResetValuesToDefault();

        /// <summary>
        /// Collects the set of attributes that need to be co-located on the front panel as a single control.
        /// </summary>
        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        /// <summary>
        /// Registers the attribute action list with the instrument view model.
        /// </summary>
        /// <param name="instrumentViewModel">The instrument view model.</param>
        /// <param name="actionList">The attribute action list.</param>
        void RegisterAttributeActionList(IInstrumentViewModel instrumentViewModel, IModelAttributeActionList actionList);

        /// <summary>
        /// Exports or imports the configuration.
        /// </summary>
        /// <param name="lexicon">The configuration lexicon.</param>
        /// <param name="container">The container holding the configuration.</param>
        /// <param name="export">True to export, false to import.</param>
        void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);

        /// <summary>
        /// Checks the state of the configuration.
        /// </summary>
        void CheckState();

        /// <summary>
        /// Puts the power values of the configuration into the given power units.
        /// </summary>
        /// <param name="targetUnits">The power units as text, for example "dBm".</param>
        void UpdatePowerUnits(string targetUnits);
    }
}
