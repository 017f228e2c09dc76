using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Attributes and view-model factories for the X-axis range and its auto-scale setting.
    /// </summary>
    public interface IXAxisGraphConfiguration
    {
        /// <summary>
        /// The minimum X-axis displayed.
        /// </summary>
        IAttribute XAxisMinimumAttribute { get; }

        /// <summary>
        /// The maximum X-axis displayed.
        /// </summary>
        IAttribute XAxisMaximumAttribute { get; }

        /// <summary>
        /// Turn on or off auto-scaling for the X-axis.
        /// </summary>
        IBooleanAttribute XAxisAutoScaleAttribute { get; }

        /// <summary>
        /// Each of these creators builds the view-model attribute for the matching X-axis attribute
        /// above.
        /// </summary>
        IViewModelAttribute CreateXAxisMinimumAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel);

        IViewModelAttribute CreateXAxisMaximumAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel);

        IViewModelAttribute CreateXAxisAutoScaleAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel);

        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        /// <summary>
        /// Reset the default states.
        /// </summary>
        void ResetValuesToDefault();

        /// <summary>
        /// Registers the axis attributes with the action list of the given view model.
        /// </summary>
        void RegisterAttributeActionList(IInstrumentViewModel instrumentViewModel, IModelAttributeActionList actionList);

        /// <summary>
        /// The export flag sets the direction: true writes the settings into the container, and
        /// false reads them back from it.
        /// </summary>
        void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);

        /// <summary>
        /// Updates the state of the axis attributes, for example after an auto-scale change.
        /// </summary>
        void CheckState();
    }
}
