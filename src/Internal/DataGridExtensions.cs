using System;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal static class DataGridExtensions
    {
        /// <summary>
        /// Identifies the DataGridExtension's SmartColumnWidth attached property. This enables or disables the smart column width strategy.
        /// </summary>
        public static readonly DependencyProperty SmartColumnWidthProperty =
            DependencyProperty.RegisterAttached("SmartColumnWidth", typeof(bool), typeof(DataGridExtensions),
                new PropertyMetadata(false, OnSmartColumnWidthChanged));

        /// <summary>
        /// Setter of DataGridExtensions's SmartColumnWidth attached property. This enables or disables the smart column width strategy.
        /// </summary>
        public static void SetSmartColumnWidth (DependencyObject obj, bool value)
        {
            obj.SetValue(SmartColumnWidthProperty, value);
        }

        /// <summary>
        /// Getter of DataGridExtensions's SmartColumnWidth attached property. This enables or disables the smart column width strategy.
        /// </summary>
        public static bool GetSmartColumnWidth(DependencyObject obj)
        {
            return (bool)obj.GetValue(SmartColumnWidthProperty);
        }

        /// <summary>
        /// Only a change to true is handled; setting false leaves the Loaded handler attached, and
        /// setting true twice attaches it twice.
        /// </summary>
        private static void OnSmartColumnWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as DataGrid;
            if (grid == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                grid.Loaded += UpdateColumnWidthSmartly;
            }
        }

        private static void UpdateColumnWidthSmartly(object sender, RoutedEventArgs e)
        {
            if (!(sender is DataGrid grid))
            {
                return;
            }

            foreach (var column in grid.Columns)
            {
                // Freezing the loaded width as a minimum keeps star sizing from shrinking a column
                // below its content; for example, a 120-pixel column keeps at least 120.
                column.MinWidth = Math.Max(column.MinWidth, column.ActualWidth);
                // After the minimum is set, every column gets an equal star share of any extra
                // width.
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }
        }
    }
}
