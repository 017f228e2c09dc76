using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// View model of a graph configuration.
    /// </summary>
    public interface IGraphConfigurationViewModel
    {
        /// <summary>
        /// Gets the view of the graph configuration.
        /// </summary>
        FrameworkElement GraphConfigurationView { get; }
    }
}
