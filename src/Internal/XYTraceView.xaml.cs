namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for XYTraceView.xaml.
    /// </summary>
    internal partial class XYTraceView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XYTraceView" /> class.
        /// </summary>
        /// <param name="xyTraceViewModel">The <see cref="IBaseXYTraceViewModel"/>.</param>
        public XYTraceView(IBaseXYTraceViewModel xyTraceViewModel)
        {
            // InitializeComponent must run first so the named Graph exists before the view model
            // becomes the DataContext that its bindings resolve against.
            this.InitializeComponent();
            this.DataContext = xyTraceViewModel;
        }
    }
}
