/*
 * Holds a registry of settings panel controls keyed by string. Each control is wrapped in Lazy, so
 * a view and its view model are built on the first lookup, and that same instance is returned on
 * every later lookup. Create is the only way to construct the registry; the constructor fills it
 * with five built-in views, and AddControl can append more. The public view model properties stay
 * null until the matching view is first requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class NonRedrawableSettingsPanelControls
    {
        /// <summary>
        /// Key for the data source file path view; the other built-in keys are the view type names.
        /// </summary>
        public const string DataSourceFilePathView = nameof(DataSourceFilePathView);

        private readonly IInstrumentViewModelInternal _instrumentViewModel;

        private readonly IDictionary<string, Lazy<FrameworkElement>> _nonRedrawableControlsById;

        private NonRedrawableSettingsPanelControls(IInstrumentViewModelInternal instrumentViewModel)
        {
            _instrumentViewModel = instrumentViewModel;
            // Copied into a dictionary so that AddControl can add entries after construction.
            _nonRedrawableControlsById = SetUpNonRedrawableSettingsPanelControls().ToDictionary(keyValuePair => keyValuePair.Key, keyValuePair => keyValuePair.Value);
        }

        /// <summary>
        /// Set by the acquisition view factory and null until that view is first requested.
        /// </summary>
        public AcquisitionControlsViewModel AcquisitionControlsViewModel { get; private set; }

        public DebugConfigurationViewModel DebugConfigurationViewModel { get; private set; }

        public InstrumentNotificationsSummaryViewModel InstrumentNotificationsSummaryViewModel { get; private set; }

        public static NonRedrawableSettingsPanelControls Create(IInstrumentViewModelInternal instrumentViewModel)
        {
            return new NonRedrawableSettingsPanelControls(instrumentViewModel);
        }

        public FrameworkElement this[string controlIdentifier] => GetSettingsPanelControl(controlIdentifier);

        public void AddControl(params KeyValuePair<string, Lazy<FrameworkElement>>[] newControlById)
        {
            _nonRedrawableControlsById.AddRange(newControlById);
        }

        public FrameworkElement GetSettingsPanelControl(string controlIdentifier)
        {
            // The identifier must already be registered, by the constructor or by AddControl, and
            // the first lookup runs the factory.
            _nonRedrawableControlsById.TryGetValue(controlIdentifier, out var control);
            return control.Value;
        }

        private KeyValuePair<string, Lazy<FrameworkElement>>[] SetUpNonRedrawableSettingsPanelControls()
        {
            // These local factories set the view model properties as a side effect, so which
            // properties are set depends on which views have been requested.
            FrameworkElement CreateAcquisitionControlsView()
            {
                AcquisitionControlsViewModel = new AcquisitionControlsViewModel(_instrumentViewModel);
                return new AcquisitionControlsView(AcquisitionControlsViewModel);
            }

            FrameworkElement CreateDebugConfigurationView()
            {
                DebugConfigurationViewModel = new DebugConfigurationViewModel(_instrumentViewModel);
                // Registers the debug view model as a finalize observer on the instrument view
                // model once, when the view is first built.
                _instrumentViewModel.AddFinalizeObserver(DebugConfigurationViewModel);
                return new DebugConfigurationView(DebugConfigurationViewModel);
            }

            // The running-state view model is not kept in any property.
            FrameworkElement CreateRunningStateView() => new RunningStateView(new RunningStateViewModel(_instrumentViewModel));

            FrameworkElement CreateInstrumentNotificationSummaryView()
            {
                InstrumentNotificationsSummaryViewModel = new InstrumentNotificationsSummaryViewModel(_instrumentViewModel);
                return new InstrumentNotificationsSummaryView(InstrumentNotificationsSummaryViewModel);
            }

            return new[]
            {
                Pair.Of(nameof(AcquisitionControlsView), new Lazy<FrameworkElement>(CreateAcquisitionControlsView)),
                Pair.Of(nameof(DebugConfigurationView), new Lazy<FrameworkElement>(CreateDebugConfigurationView)),
                Pair.Of(nameof(RunningStateView), new Lazy<FrameworkElement>(CreateRunningStateView)),
                Pair.Of(nameof(InstrumentNotificationsSummaryView), new Lazy<FrameworkElement>(CreateInstrumentNotificationSummaryView)),
                Pair.Of(DataSourceFilePathView, new Lazy<FrameworkElement>(CreateDataSourceFilePathView))
            };
        }

        private FrameworkElement CreateDataSourceFilePathView()
        {
            // The path is read from the memento when the view is first built, not at construction.
            var dataSourceFilePath = _instrumentViewModel.InstrumentMemento.DataSourceFilePath;
            // Maps each file dialog filter label to its wildcard pattern: TDMS files or all files.
            var dataSourceFileDialogFilters = new Dictionary<string, string>
            {
                { Strings.TDMS, "*.tdms" },
                { RF.Resources.Strings.AllFiles, "*.*" }
            };
            var fileType = WaveformFileType.TDMS;
            return new FilePathView(new FilePathViewModel(_instrumentViewModel, dataSourceFilePath, dataSourceFileDialogFilters, fileType)
            {
                ControlLabel = Strings.DataSourceFilename
            }, false);
        }
    }

    internal sealed class Pair
    {
        /// <summary>
        /// Builds a KeyValuePair with inferred type arguments, which keeps the registry array
        /// short.
        /// </summary>
        public static KeyValuePair<TKey, TValue> Of<TKey, TValue>(TKey key, TValue value)
        {
            return new KeyValuePair<TKey, TValue>(key, value);
        }
    }
}
