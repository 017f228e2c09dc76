// Stand-in for the host framework's builder of settings panel controls from view model attributes.
namespace NationalInstruments.InstrumentFramework.Document.Design
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Turns view model attributes into WPF content.
    /// </summary>
    public static class InstrumentPanelsViewContentConverter
    {
        /// <summary>
        /// Lays the attributes out in a two-column grid: label, then control; a group adds a header row and its children.
        /// </summary>
        public static FrameworkElement CreateTierTwoControlContent(IEnumerable<IViewModelAttribute> viewModelAttributes, GridLength labelColumnWidth)
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = labelColumnWidth });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            AddRows(grid, viewModelAttributes);
            return grid;
        }

        /// <summary>
        /// Gets the settings panel control of the attribute, with its name above it when <paramref name="showLabel"/> is set.
        /// </summary>
        public static FrameworkElement GetViewModelControlForSettingsPanel(IViewModelAttribute viewModelAttribute, bool showLabel)
        {
            var control = viewModelAttribute.GetViewModelControlForSettingsPanel();
            if (!showLabel)
            {
                return control;
            }

            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = viewModelAttribute.Name });
            panel.Children.Add(control);
            return panel;
        }

        /// <summary>
        /// Makes the attribute the element's data context and, for content controls, binds the content to the property path.
        /// </summary>
        public static void SetDataContextAndCommonBindings(IViewModelAttribute viewModelAttribute, FrameworkElement element, string contentPropertyPath)
        {
            element.DataContext = viewModelAttribute;
            if (element is ContentControl)
            {
                element.SetBinding(ContentControl.ContentProperty, new Binding(contentPropertyPath));
            }
        }

        private static void AddRows(Grid grid, IEnumerable<IViewModelAttribute> viewModelAttributes)
        {
            foreach (var viewModelAttribute in viewModelAttributes)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                var row = grid.RowDefinitions.Count - 1;
                var label = new TextBlock { Text = viewModelAttribute.Name };
                Grid.SetRow(label, row);
                grid.Children.Add(label);

                if (viewModelAttribute is IGroupViewModelAttribute group)
                {
                    Grid.SetColumnSpan(label, 2);
                    AddRows(grid, group.Children);
                    continue;
                }

                var control = viewModelAttribute.GetViewModelControlForSettingsPanel();
                Grid.SetRow(control, row);
                Grid.SetColumn(control, 1);
                grid.Children.Add(control);
            }
        }
    }
}
