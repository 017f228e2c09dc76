using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.Controls.Rendering;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;
using Range = NationalInstruments.Controls.Range<double>;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Base class for all trace view models. Controls the UI of the Spectrum Graph.
    /// </summary>
    /// <typeparam name="T">Data type for trace data value being plotted.</typeparam>
    /// <typeparam name="UTrace">Type of ITrace</typeparam>
    /// <typeparam name="XAxisType">Data type of the X-axis values.</typeparam>
    internal abstract class BaseTraceViewModel<T, UTrace, XAxisType> : BaseViewModel, ITraceViewModel, IFinalizeViewModelObserver, IInstrumentAttributeObserver, IXAxisChangeObserver where UTrace : ITrace
    {
        /// <summary>
        /// Never assigned in the shown constructor, so DefaultYAxisValueFormatter returns whatever
        /// the field holds by default; YAxisValueFormatter starts from that value.
        /// </summary>
        private readonly GeneralValueFormatter _defaultYAxisValueFormatter;
        private readonly GeneralValueFormatter _dBUnitsYAxisValueFormatter;
        private SolidColorBrush _traceColor;
        private NotifyingCollection<IPlotViewModel> _plotViewModels;
        private NotifyingCollection<PlotLegendViewModel> _plotLegendViewModels;
        private string _xAxisLabel;
        private string _yAxisLabel;
        private RangeAdjuster _yAxisAutoScale;
        private Range _yAxisRange;
        private Range<XAxisType> _xAxisRange;
        private NotifyingCollection<IPlotVisibilityItemViewModel> _plotVisibilityItems;
        private ValuePresenter _yAxisValueFormatter;
        private bool _showPlotLegend;

        public BaseTraceViewModel(UTrace trace, string label, IInstrumentViewModel instrumentViewModel)
        {
            // Two decimal places for dB and dBm readings, for example -3.0103 shows as -3.01.
            _dBUnitsYAxisValueFormatter = new GeneralValueFormatter { Format = "F2" };
            Trace = trace;
            TraceData = new ObservableCollection<T>();
            InstrumentViewModel = instrumentViewModel;
            // The trace's marker trace number picks the primary plot color, so traces that share a
            // marker table get different colors; traces without markers take the first color.
            PlotColorSelector = new PlotColorSelector((int)Math.Max(0, trace.AssociatedMarkerTrace), PlotColors.PlotColorList);
            TraceColor = FreezableUtility.CreateFrozenSolidColorBrush(PlotColorSelector.PrimaryPlotColor);
            Annotations = new ObservableCollection<RangeAnnotation>();
            Cursors = new ObservableCollection<Cursor>();
            PlotLegendViewModels = new NotifyingCollection<PlotLegendViewModel>();
            PlotViewModels = new NotifyingCollection<IPlotViewModel>();
            // The action list is created before GraphConfigurationViewModel because that view
            // model registers its attribute handlers into this same list.
            ModelAttributeActionList = AttributeActionListFactory.CreateModelAttributeActionList(NotifyPropertyChanged);
            GraphConfigurationViewModel = new GraphConfigurationViewModel(Trace.GraphConfiguration, instrumentViewModel, ModelAttributeActionList, this);
            YAxisValueFormatter = DefaultYAxisValueFormatter;
            Label = label;
            // The legend shows only when the trace has at least one legend label; UpdatePlotLegend
            // does nothing while this is false.
            ShowPlotLegend = Trace.PlotLegendLabels.Any();
            // Virtual call from the base constructor, so derived overrides run before the derived
            // constructor body has set its own fields or plots.
            InitializeView();
        }

#pragma warning disable SA1600 // DocumentationIsRequiredForClassInternals
        public ValuePresenter YAxisValueFormatter
        {
            get => _yAxisValueFormatter;

            protected set
            {
                // Equal values are skipped so bindings are not re-notified with the same
                // formatter.
                if (_yAxisValueFormatter != value)
                {
                    _yAxisValueFormatter = value;
                    NotifyPropertyChanged(nameof(YAxisValueFormatter));
                }
            }
        }

        public ObservableCollection<RangeAnnotation> Annotations { get; private set; }

        public ObservableCollection<Cursor> Cursors { get; private set; }

        #region ViewModel properties

        public GraphConfigurationViewModel GraphConfigurationViewModel { get; private set; }

        IGraphConfigurationViewModel ITraceViewModel.GraphConfigurationViewModel => GraphConfigurationViewModel;

        public SolidColorBrush TraceColor
        {
            get => _traceColor;
            protected set
            {
                // Always notifies, even when the same brush is assigned again.
                _traceColor = value;
                NotifyPropertyChanged(nameof(TraceColor));
            }
        }

        public ObservableCollection<T> TraceData { get; private set; }

        public NotifyingCollection<IPlotViewModel> PlotViewModels
        {
            get => _plotViewModels;
            protected set
            {
                // Replacing the whole collection notifies; changes to items inside it are reported
                // by the collection itself.
                _plotViewModels = value;
                NotifyPropertyChanged(nameof(PlotViewModels));
            }
        }

        public NotifyingCollection<PlotLegendViewModel> PlotLegendViewModels
        {
            get => _plotLegendViewModels;
            protected set
            {
                _plotLegendViewModels = value;
                NotifyPropertyChanged(nameof(PlotLegendViewModels));
            }
        }

        public string Label { get; private set; }

        public string YAxisLabel
        {
            get => _yAxisLabel;
            protected set
            {
                if (_yAxisLabel != value)
                {
                    _yAxisLabel = value;
                    NotifyPropertyChanged(nameof(YAxisLabel));
                }
            }
        }

        public RangeAdjuster YAxisAutoScale
        {
            get => _yAxisAutoScale;

            protected set
            {
                _yAxisAutoScale = value;
                NotifyPropertyChanged(nameof(YAxisAutoScale));
            }
        }

        public string XAxisLabel
        {
            get => _xAxisLabel;
            protected set
            {
                if (_xAxisLabel != value)
                {
                    _xAxisLabel = value;
                    NotifyPropertyChanged(nameof(XAxisLabel));
                }
            }
        }

        public Range YAxisRange
        {
            get => _yAxisRange;
            set
            {
                // The equality check keeps the range push in OnYAxisRangeChange from looping when
                // the configuration writes the same range back.
                if (_yAxisRange != value)
                {
                    _yAxisRange = value;
                    // The hook runs before PropertyChanged, so listeners see the range only after
                    // the instrument update has been queued.
                    OnYAxisRangeChange(value);
                    NotifyPropertyChanged(nameof(YAxisRange));
                }
            }
        }

        public Range<XAxisType> XAxisRange
        {
            get => _xAxisRange;
            set
            {
                // Like YAxisRange, only a changed range runs the hook and notifies, so the range
                // written back from the X-axis configuration does not loop.
                if (_xAxisRange != value)
                {
                    _xAxisRange = value;
                    OnXAxisRangeChange(value);
                    NotifyPropertyChanged(nameof(XAxisRange));
                }
            }
        }

        public NotifyingCollection<IPlotVisibilityItemViewModel> PlotVisibilityItems => _plotVisibilityItems ??= CreatePlotVisibilityItems();

        /// <summary>
        /// Gets whether the X axis fits itself to the data; true when the trace has no X-axis
        /// configuration.
        /// </summary>
        public bool XAxisAutoScaleEnabled => XAxisGraphConfiguration == null || XAxisGraphConfiguration.XAxisAutoScaleAttribute.CurrentValue;

        /// <summary>
        /// Picks the colors of the plots after the main one, leaving out the trace color.
        /// </summary>
        public PlotColorSelector PlotColorSelector { get; private set; }

        public virtual bool ShowPlotLegend
        {
            get => _showPlotLegend;
            protected set
            {
                if (value != _showPlotLegend)
                {
                    _showPlotLegend = value;
                    NotifyPropertyChanged(nameof(ShowPlotLegend));
                }
            }
        }
        #endregion View model properties
#pragma warning restore SA1600 // DocumentationIsRequiredForClassInternals

        /// <summary>
        /// Format for y axis values
        /// </summary>
        protected GeneralValueFormatter DefaultYAxisValueFormatter => _defaultYAxisValueFormatter;

        /// <summary>
        /// Format for Y axis DB values
        /// </summary>
        protected GeneralValueFormatter DBUnitsYAxisValueFormatter => _dBUnitsYAxisValueFormatter;

        /// <summary>
        /// Trace associated with this view model
        /// </summary>
        protected UTrace Trace { get; private set; }

        /// <summary>
        /// Instrument view model associated with this base trace view model
        /// </summary>
        protected IInstrumentViewModel InstrumentViewModel { get; private set; }

        /// <summary>
        /// Model attribute action list
        /// </summary>
        protected IModelAttributeActionList ModelAttributeActionList { get; private set; }

        /// <summary>
        /// X-axis configuration of the trace's graph, or null when the trace has none of this X
        /// type.
        /// </summary>
        protected BaseXAxisGraphConfiguration<XAxisType> XAxisGraphConfiguration => Trace.GraphConfiguration?.XAxisGraphConfiguration as BaseXAxisGraphConfiguration<XAxisType>;

        #region Public members
        /// <summary>
        /// Creates the control for the trace view.
        /// </summary>
        /// <returns>User control for the trace.</returns>
        public abstract UserControl CreateTraceView();

        /// <summary>
        /// Updates the trace with data based on the indices.
        /// </summary>
        /// <param name="selectedIndices">Selected trace indices.</param>
        public abstract void UpdateData(IEnumerable<int> selectedIndices);

        /// <summary>
        /// Updates the trace with updated trace data.
        /// </summary>
        /// <param name="traceData">Raw, unconverted trace data.</param>
        public virtual void UpdateData(IEnumerable<T> traceData)
        {
            // Null input keeps the previous data displayed.
            if (traceData == null)
            {
                return;
            }

            // A new collection replaces the old one rather than refilling it, so bindings must
            // rebind on the TraceData notification below.
            TraceData = new ObservableCollection<T>(traceData);
            NotifyPropertyChanged(nameof(TraceData));
        }

        /// <summary>
        /// Updates the trace with its current data.
        /// </summary>
        public virtual void UpdateData()
        {
        }

        /// <summary>
        /// Collects the attributes for that trace's index metadata.
        /// </summary>
        /// <returns>Attributes collection</returns>
        public IEnumerable<IEnumAttribute<int>> CreateIndexAttributes()
        {
            return Trace.CreateIndexAttributes();
        }

        /// <summary>
        /// Updates the attributes matched with an index.
        /// </summary>
        /// <param name="selectedIndices">Trace's selected index enumeration</param>
        /// <returns>Attributes collection with updated current values</returns>
        /// <remarks>
        /// This returned collection of updated attributes with updated current value is used to compare existing trace attributes against the
        /// new set. In addition the current value of the returned collection is used to update the trace model with the selected index values.
        /// </remarks>
        public IEnumerable<IEnumAttribute<int>> UpdateIndexAttributes(IEnumerable<int> selectedIndices)
        {
            return Trace.UpdateIndexAttributes(selectedIndices);
        }

        /// <summary>
        /// Creates and configures the view.
        /// </summary>
        public virtual void InitializeView()
        {
            // Auto scale is set before the range so the axis mode is known when the stored limits
            // are applied.
            UpdateAutoScale();
            UpdateYAxisRange();
            // A manual X range stored in the configuration is shown from the start.
            if (!XAxisAutoScaleEnabled)
            {
                OnXAxisMinMaxAttributeChange();
            }

            TraceColor = FreezableUtility.CreateFrozenSolidColorBrush(PlotColorSelector.PrimaryPlotColor);
            // Plots may not exist yet when this runs from the base constructor; in that case color
            // and data are applied later by the derived class.
            if (PlotViewModels.Any())
            {
                UpdateMainPlotColor();
                UpdateData();
            }
        }

        /// <summary>
        /// Called when the framework wants the current visualizer model to finalize operations against the device such as restarting the acquisition.
        /// </summary>
        public virtual void FinalizeViewModel()
        {
            GraphConfigurationViewModel.FinalizeViewModel();
        }

        /// <summary>
        /// Called when attributes have been changed from an external target to the instrument.
        /// It is up to the observer to inspect for specific attributes and retrieve current values from the instrument.
        /// </summary>
        /// <param name="instrument">Instrument that the attributes belong to</param>
        /// <param name="attributes">Attributes that have been changed from an external source.</param>
        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            ModelAttributeActionList.NotifyChangedAttributeObservers(attributes);
        }

        /// <summary>
        /// Called when the X-axis minimum or maximum changes: rebuilds the X range from them.
        /// </summary>
        public virtual void OnXAxisMinMaxAttributeChange()
        {
            if (XAxisGraphConfiguration != null)
            {
                XAxisGraphConfiguration.UpdateXAxisRange(null);
                UpdateXAxisRange();
            }
        }

        /// <summary>
        /// Called when X-axis auto-scale is switched: turning it off applies the stored minimum and
        /// maximum.
        /// </summary>
        public virtual void OnXAxisAutoScaleChange()
        {
            NotifyPropertyChanged(nameof(XAxisAutoScaleEnabled));
            if (!XAxisAutoScaleEnabled)
            {
                OnXAxisMinMaxAttributeChange();
            }
        }

        /// <summary>
        /// Called when the X-axis type changes: the stored minimum and maximum are read again.
        /// </summary>
        public virtual void OnXAxisTypeChange()
        {
            OnXAxisMinMaxAttributeChange();
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Applies the trace color to the renderer of the main plot.
        /// </summary>
        protected virtual void UpdateMainPlotColor()
        {
            if (PlotViewModels.Any())
            {
                // Only the first plot is treated as the main plot and takes the trace color; other
                // plots keep their own renderer settings.
                var plotRenderer = PlotViewModels[0].PlotRenderer;
                if (plotRenderer is LinePlotRenderer)
                {
                    (plotRenderer as LinePlotRenderer).Stroke = TraceColor;
                }
                else if (plotRenderer is PointPlotRenderer)
                {
                    (plotRenderer as PointPlotRenderer).Stroke = TraceColor;
                }
                else if (plotRenderer is BarPlotRenderer)
                {
                    (plotRenderer as BarPlotRenderer).Fill = TraceColor;
                }
            }
        }

        /// <summary>
        /// Updates the AutoScale from trace. This method updates behavior when after reset.
        /// </summary>
        protected void UpdateAutoScale()
        {
            // Configurations that are not DefaultGraphConfiguration, or have no auto scale
            // attribute, leave YAxisAutoScale unchanged.
            if (Trace.GraphConfiguration is DefaultGraphConfiguration graphConfiguration && graphConfiguration.AutoScaleAttribute != null)
            {
                // Loose fitting is used when auto scale is on; otherwise the axis stays fixed at
                // YAxisRange.
                YAxisAutoScale = graphConfiguration.AutoScaleAttribute.CurrentValue ? RangeAdjuster.FitVisibleLoosely : RangeAdjuster.None;
            }
        }

        /// <summary>
        /// Retrieves the Y axis maximum and minimum range values from the graph configuration.
        /// This method updates the behavior after reset.
        /// </summary>
        protected void UpdateYAxisRange()
        {
            if (Trace.GraphConfiguration != null)
            {
                // Goes through the property setter, so a changed value also calls
                // OnYAxisRangeChange.
                YAxisRange = Trace.GraphConfiguration.YAxisRange;
            }
        }

        /// <summary>
        /// Called when YAxisRange is changed from the view after YAxisRange is
        /// updated. This method updates the behavior when an external actor
        /// changes the y axis range.
        /// </summary>
        /// <param name="value">Y Axis range</param>
        protected virtual void OnYAxisRangeChange(Range value)
        {
        }

        /// <summary>
        /// Called when XAxisRange is changed, for example by the graph when the user zooms or
        /// pans.
        /// </summary>
        /// <param name="value">X Axis range</param>
        protected virtual void OnXAxisRangeChange(Range<XAxisType> value)
        {
        }

        /// <summary>
        /// Takes the X range from the X-axis configuration.
        /// </summary>
        protected void UpdateXAxisRange()
        {
            if (XAxisGraphConfiguration != null)
            {
                // Goes through the property setter, which leaves an unchanged range alone.
                XAxisRange = XAxisGraphConfiguration.XAxisRange;
            }
        }

        /// <summary>
        /// Builds the annotation for this trace
        /// </summary>
        /// <param name="annotationViewModels">Array of annotations to resize for number of annotations</param>
        protected void UpdateAnnotations(AnnotationViewModel[] annotationViewModels)
        {
            // Null and empty arrays both clear every annotation.
            if (annotationViewModels == null || annotationViewModels.Length == 0)
            {
                Annotations.Clear();
                return;
            }

            // Existing annotation objects are reused and only their DataContext is replaced, so
            // the view keeps the same elements.
            Resize(Annotations, annotationViewModels.Length);
            for (int i = 0; i < annotationViewModels.Length; i++)
            {
                Annotations[i].DataContext = annotationViewModels[i];
            }
        }

        /// <summary>
        /// Updates the number of cursors on the X-Axis.
        /// </summary>
        protected void UpdateCursors()
        {
            // One cursor per enabled marker of the associated marker trace; with no enabled
            // markers all cursors are removed.
            List<int> trueIndices = Trace.MarkerCollection.GetEnabledMarkerIndicesForMarkerTrace(Trace.AssociatedMarkerTrace).ToList();
            Resize(Cursors, trueIndices.Count);
            for (int i = 0; i < trueIndices.Count; i++)
            {
                // A new CursorViewModel is created on every call, even for cursors that are kept.
                Cursors[i].DataContext = new CursorViewModel(Trace, trueIndices[i], InstrumentViewModel);

                // Manually attach cursors to primary plot if there are multiple plots.
                if (PlotViewModels.Count > 1)
                {
                    // Plot index 0 is the main plot; with a single plot cursors are left to search
                    // all plots.
                    Cursors[i].AllowablePlots = PlotsToSearch.CreateInclude(new[] { 0 });
                }
            }
        }

        /// <summary>
        /// Updates or hides all the plot legends when plot added if ShowPlotLegend is
        /// true otherwise hides plot legends if false. This method is needed when new
        /// plot added from trace view model.
        /// </summary>
        protected virtual void UpdatePlotLegend(IEnumerable<string> plotLegendLabels, IEnumerable<IPlotViewModel> plotViewModels)
        {
            if (!(ShowPlotLegend))
            {
                return;
            }

            // plotViewModels must hold at least as many items as there are labels, or ElementAt
            // throws; legends are matched to plots by position.
            List<string> labels = plotLegendLabels.ToList();
            int numNeeded = labels.Count;
            Resize(PlotLegendViewModels, numNeeded);
            int labelIndex = 0;
            foreach (string label in labels)
            {
                PlotLegendViewModels[labelIndex].Label = label;
                PlotLegendViewModels[labelIndex].PlotRenderer = plotViewModels.ElementAt<IPlotViewModel>(labelIndex).PlotRenderer;
                labelIndex++;
            }
        }

        /// <summary>
        /// One entry per viewable plot specification of the trace, colored like its plot: the
        /// first with the trace color, the others with the colors that follow it.
        /// </summary>
        private NotifyingCollection<IPlotVisibilityItemViewModel> CreatePlotVisibilityItems()
        {
            var items = new NotifyingCollection<IPlotVisibilityItemViewModel>();
            var plotSpecifications = Trace.ViewablePlotSpecifications.ToList();
            var colors = new[] { PlotColorSelector.PrimaryPlotColor }
                .Concat(PlotColorSelector.GetListOfPlotSolidColorBrushes(plotSpecifications.Count).Select(brush => brush.Color))
                .ToList();
            for (int i = 0; i < plotSpecifications.Count; i++)
            {
                items.Add(new PlotVisibilityItemViewModel(plotSpecifications[i], colors[i].ToString(), InstrumentViewModel));
            }

            return items;
        }

        /// <summary>
        /// Expand or contract the length of a collection.
        /// </summary>
        /// <typeparam name="V">The type of items in the list.</typeparam>
        /// <param name="list">Collection to refit.</param>
        /// <param name="targetsize">Desired size.</param>
        private void Resize<V>(IList<V> list, int targetsize) where V : new()
        {
            // Items are added or removed at the end, so items below targetsize keep their
            // identity. A negative targetsize makes RemoveAt throw.
            while (list.Count < targetsize)
            {
                list.Add(new V());
            }

            while (list.Count > targetsize)
            {
                // Always removes at targetsize, which moves the next item into that slot until the
                // count matches.
                list.RemoveAt(targetsize);
            }
        }
        #endregion
    }
}
