using NationalInstruments.Core;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Interaction logic for ReferenceWaveformPopupView.xaml.
    /// </summary>
    public partial class ReferenceWaveformPopupView : BaseWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceWaveformPopupView"/> class with the specified view-model.
        /// </summary>
        /// <param name="referenceWaveformPopupViewModel">The reference waveform popup view model.</param>
        public ReferenceWaveformPopupView(ReferenceWaveformPopupViewModel referenceWaveformPopupViewModel)
        {
            // InitializeComponent runs before DataContext is set, so the bindings resolve against
            // the view model.
            InitializeComponent();
            DataContext = referenceWaveformPopupViewModel;
        }
    }
}
