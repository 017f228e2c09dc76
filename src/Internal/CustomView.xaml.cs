/*
 * Code-behind that loads the instrument view's XAML and binds it to the given view model, exposing
 * that same model through IInstrumentView.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal partial class CustomView : UserControl, IInstrumentView
    {
        public CustomView(IInstrumentViewModel instrumentViewModel)
        {
            InitializeComponent();
            DataContext = instrumentViewModel;
            InstrumentViewModel = instrumentViewModel;
        }
        /// <summary>
        /// Only the constructor assigns this, so it stays the same object as the DataContext set
        /// there.
        /// </summary>
        public IInstrumentViewModel InstrumentViewModel { get; private set; }
    }
}
