using System;
using System.Collections.Generic;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A view model for one trace. It is notified when attributes change and when the view model is
    /// finalized.
    /// </summary>
    public interface ITraceViewModel : IFinalizeViewModelObserver, IInstrumentAttributeObserver
    {
        /// <summary>
        /// Trace label
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Trace color that is corresponding to the plot color.
        /// </summary>
        System.Windows.Media.SolidColorBrush TraceColor { get; }

        /// <summary>
        /// X-axis label
        /// </summary>
        string XAxisLabel { get; }

        /// <summary>
        /// Y-axis label
        /// </summary>
        string YAxisLabel { get; }

        /// <summary>
        /// Gets the Y-axis range.
        /// </summary>
        Range<double> YAxisRange { get; }

        /// <summary>
        /// Plot view models are the view model for each plot.
        /// </summary>
        NotifyingCollection<IPlotViewModel> PlotViewModels { get; }

        /// <summary>
        /// Plot visibility items are item either for user selecting or not selecting an item.
        /// </summary>
        NotifyingCollection<IPlotVisibilityItemViewModel> PlotVisibilityItems { get; }

        /// <summary>
        /// Trace graph configuration items.
        /// </summary>
        IGraphConfigurationViewModel GraphConfigurationViewModel { get; }

        /// <summary>
        /// Creates the trace view.
        /// </summary>
        System.Windows.Controls.UserControl CreateTraceView();

        /// <summary>
        /// Updates the data used to populate the view
        /// </summary>
        /// <param name="selectedIndices">Index value.</param>
        void UpdateData(IEnumerable<int> selectedIndices);

        /// <summary>
        /// Creates the view model user selectable attributes for the views.
        /// </summary>
        IEnumerable<IEnumAttribute<int>> CreateIndexAttributes();

        /// <summary>
        /// Updates the view model user selectable attributes for the views.
        /// </summary>
        /// <param name="selectedIndices">The new index values.</param>
        IEnumerable<IEnumAttribute<int>> UpdateIndexAttributes(IEnumerable<int> selectedIndices);

        /// <summary>
        /// Does post initialization for any view related attributes.
        /// </summary>
        void InitializeView();
    }
}
