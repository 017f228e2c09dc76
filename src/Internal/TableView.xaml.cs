/*
 * Code-behind for the table view: it binds the table view model as data context, exposes its
 * instrument view model, and merges the system brush and data viewer skin dictionaries.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.InstrumentFramework.Document.Design;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal partial class TableView : UserControl, IInstrumentView
    {
        public TableView(TableViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            InstrumentViewModel = viewModel.InstrumentViewModel;
            // These are added after InitializeComponent, so they follow any merged dictionaries
            // declared in XAML and win key lookups over them.
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,," + "/NationalInstruments.Controls.SkinProviders.Industry;" +
                                 "component/SystemSkins/All/Themes/Brushes.System.xaml", UriKind.RelativeOrAbsolute)
            });
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,," + "/NationalInstruments.Controls.SkinProviders.Industry;" +
                                 "component/SystemSkins/DataViewer.System.WPF.xaml", UriKind.RelativeOrAbsolute)
            });
        }
            
        /// <summary>
        /// The instrument view model.
        /// </summary>
        public IInstrumentViewModel InstrumentViewModel { get; private set; }

    }
}
