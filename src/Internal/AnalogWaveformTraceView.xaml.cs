using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for AnalogWaveformTraceView.xaml.
    /// </summary>
    internal partial class AnalogWaveformTraceView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogWaveformTraceView" /> class.
        /// </summary>
        /// <param name="analogWaveformTraceViewModel">The view model of the analog waveform trace.</param>
        public AnalogWaveformTraceView(IBaseAnalogWaveformTraceViewModel analogWaveformTraceViewModel)
        {
            // The named Graph exists before the view model becomes the DataContext that its
            // bindings resolve against.
            this.InitializeComponent();
            this.DataContext = analogWaveformTraceViewModel;
        }
    }
}
