// Stand-in for the host framework's shared resource dictionary of instrument panels.
namespace NationalInstruments.InstrumentFramework.Controls
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Styles, sizes and brushes shared by instrument panels.
    /// </summary>
    public sealed class InstrumentPanelsResources : ResourceDictionary
    {
        private static InstrumentPanelsResources _instance;

        private InstrumentPanelsResources()
        {
            this["SettingsPanelControlLabelStyle"] = new Style();
            this["TierTwoRowHeight"] = GridLength.Auto;
            this["ControlHeight"] = 24.0;
            this["ProcessDialogInProgressImageSize"] = 32.0;
            this["ProcessDialogDefaultBackgroundBrush"] = Brushes.Transparent;
            this["ProcessDialogSuccessBackgroundBrush"] = Brushes.LightGreen;
            this["ProcessDialogWarningBackgroundBrush"] = Brushes.LightYellow;
        }

        /// <summary>
        /// Gets the shared instance.
        /// </summary>
        public static InstrumentPanelsResources Instance => _instance ??= new InstrumentPanelsResources();

        /// <summary>
        /// Gets the resource with the key as <typeparamref name="T"/>.
        /// </summary>
        public T Get<T>(string key)
        {
            return (T)this[key];
        }
    }
}
