using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interaction logic for SpectrumTraceView.xaml.
    /// </summary>
    internal partial class SpectrumTraceView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpectrumTraceView" /> class.
        /// </summary>
        /// <param name="spectrumTraceViewModel">The view model of the spectrum trace.</param>
        public SpectrumTraceView(IBaseSpectrumTraceViewModel spectrumTraceViewModel)
        {
            // The named Graph exists before the view model becomes the DataContext that its
            // bindings resolve against.
            this.InitializeComponent();
            this.DataContext = spectrumTraceViewModel;
        }
    }
}
