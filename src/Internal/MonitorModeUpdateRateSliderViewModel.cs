/*
 * Exposes a double attribute to the update-rate slider and derives the tick spacing from its
 * range.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class MonitorModeUpdateRateSliderViewModel : BaseViewModel
    {
        public MonitorModeUpdateRateSliderViewModel(IDoubleViewModelAttribute updateRateViewModelAttribute)
        {
            UpdateRateViewModelAttribute = updateRateViewModelAttribute;
        }

        public IDoubleViewModelAttribute UpdateRateViewModelAttribute { get; set; }

        /// <summary>
        /// Full range, e.g. a minimum of 1 and a maximum of 11 give 10, so ticks mark only the two
        /// ends.
        /// </summary>
        public double SliderTickFrequency => UpdateRateViewModelAttribute.Maximum - UpdateRateViewModelAttribute.Minimum;
    }
}
