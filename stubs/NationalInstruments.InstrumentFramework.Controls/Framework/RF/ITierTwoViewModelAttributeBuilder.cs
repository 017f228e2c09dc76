// Stand-in for the host framework's builder of tier-two settings.
namespace NationalInstruments.InstrumentFramework.RF
{
    using System.Windows;

    /// <summary>
    /// Collects tier-two settings, including custom visuals.
    /// </summary>
    public interface ITierTwoViewModelAttributeBuilder : IViewModelAttributeBuilder
    {
        /// <summary>
        /// Adds a custom visual in a row of the given height.
        /// </summary>
        void AddCustomItem(FrameworkElement customVisual, GridLength rowHeight);
    }
}
