/*
 * Binds the Smith chart view to its view model and, once the chart has loaded, gives it real and
 * imaginary axes from the axis factory.
 */
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
  {
  internal partial class SmithChartTraceView : UserControl
    {
    public SmithChartTraceView(ISmithChartTraceViewModel smithChartTraceViewModel)
      {
      InitializeComponent();
      DataContext = smithChartTraceViewModel;
      }

    private void SmithChart_Loaded(object sender, RoutedEventArgs e)
      {
      // The sender is cast directly, so this handler only works when attached to a SmithChart.
      var smithChart = (SmithChart)sender;

      smithChart.RealAxis = AxisFactory.CreateSmithRealAxis();
      smithChart.ImaginaryAxis = AxisFactory.CreateSmithImaginaryAxis();
      }
    }
  }
