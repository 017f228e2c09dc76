using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Graph behavior for the x-axis type of a spectrum graph.
    /// </summary>
    internal interface ISpectrumXAxisGraphBehavior
    {
        /// <summary>
        /// Gets the IEnumAttribute corresponding to the x-axis mode of the attribute
        /// </summary>
        public IEnumAttribute<FrequencyAxisTypeEnum> XAxisTypeAttribute { get; }

        /// <summary>
        /// Creates the view model attribute that shows the x-axis frequency type.
        /// </summary>
        public IViewModelAttribute CreateXAxisFreqTypeAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel);
    }
}
