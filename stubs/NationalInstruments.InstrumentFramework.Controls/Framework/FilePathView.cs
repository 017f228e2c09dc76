// Stand-in for the host framework's file path control.
namespace NationalInstruments.InstrumentFramework
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// A label, a path box and a browse button bound to a <see cref="FilePathViewModel"/>.
    /// </summary>
    public class FilePathView : UserControl
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public FilePathView(FilePathViewModel viewModel, bool isReadOnly)
        {
            this.DataContext = viewModel;

            var label = new TextBlock();
            label.SetBinding(TextBlock.TextProperty, new Binding(nameof(FilePathViewModel.ControlLabel)));

            var pathBox = new TextBox { IsReadOnly = isReadOnly };
            pathBox.SetBinding(TextBox.TextProperty, new Binding(nameof(FilePathViewModel.FilePath)) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });

            var browseButton = new Button { Content = "...", IsEnabled = !isReadOnly };
            browseButton.Click += (sender, args) => viewModel.Browse();

            var row = new DockPanel();
            DockPanel.SetDock(browseButton, Dock.Right);
            row.Children.Add(browseButton);
            row.Children.Add(pathBox);

            var panel = new StackPanel();
            panel.Children.Add(label);
            panel.Children.Add(row);
            this.Content = panel;
        }
    }
}
