using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
	/// <summary>
	/// This class represents a container for the trace and its associated markers and index selectors. 
	/// </summary>
	internal sealed class TraceContainerViewModel : BaseViewModel, IResultViewModel
	{
		/// <summary>
		/// Shows one trace with its optional marker configuration, marker results, primary results
		/// and one index selector per index attribute.
		/// </summary>
		private readonly IInstrumentViewModel _instrumentViewModel;
		private readonly IMeasurement _measurement;
		private readonly ITrace _trace;

		private ITraceViewModel _traceViewModel;
		private MarkerConfigurationViewModel _markerConfigurationViewModel;
		private MarkerResultViewModel _markerResultViewModel;
		private MarkerConfigurationView _markerConfigurationView = null;
		private UserControl _traceView = null;
		private MarkerResultView _markerResultView = null;
		private PrimaryResultsView _primaryResultsView = null;
		private PrimaryResultsViewModel _primaryResultsViewModel;
		private bool _isMarkerConfigurationVisible = false;
		private IEnumerable<IEnumAttribute<int>> _indexAttributes;
		private IEnumerable<IIndexSelectorViewModel> _indexSelectorViewModels;
		private IArrayAttribute<int> _selectedIndicesArrayAttribute;

		public TraceContainerViewModel(
			IInstrumentViewModel instrumentViewModel,
			ITrace trace,
			IMeasurement measurement,
			IArrayAttribute<int> selectedIndicesArrayAttribute)
		{
			_instrumentViewModel = instrumentViewModel;
			_measurement = measurement;
			_trace = trace;
			_selectedIndicesArrayAttribute = selectedIndicesArrayAttribute;
			// Child view models are created eagerly here, but their views are only created in
			// CreateResultView.
			CreateChildrenViewModels();
		}

		public MarkerConfigurationView MarkerConfigurationView
		{
			get => _markerConfigurationView;
			private set
			{
				_markerConfigurationView = value;
				NotifyPropertyChanged(nameof(MarkerConfigurationView));
			}
		}

		public ITraceViewModel TraceViewModel
		{
			get => _traceViewModel;
			private set
			{
				_traceViewModel = value;
				NotifyPropertyChanged(nameof(TraceViewModel));
			}
		}

		public UserControl TraceView
		{
			get => _traceView;
			private set
			{
				_traceView = value;
				NotifyPropertyChanged(nameof(TraceView));
			}
		}

		public MarkerResultView MarkerResultView
		{
			get => _markerResultView;
			private set
			{
				_markerResultView = value;
				NotifyPropertyChanged(nameof(MarkerResultView));
			}
		}

		public PrimaryResultsView PrimaryResultsView
		{
			get => _primaryResultsView;
			set
			{
				_primaryResultsView = value;
				NotifyPropertyChanged(nameof(PrimaryResultsView));
			}
		}

		public bool IsMarkerConfigurationVisible
		{
			get => _isMarkerConfigurationVisible;
			set
			{
				_isMarkerConfigurationVisible = value;

				// Only turning visibility on notifies the marker child; turning it off does
				// nothing beyond storing the flag.
				if (value)
				{
					OnMarkerConfigurationVisible();
				}

				NotifyPropertyChanged(nameof(IsMarkerConfigurationVisible));
			}
		}

		public IEnumerable<IIndexSelectorViewModel> IndexSelectors
		{
			get => _indexSelectorViewModels;
			set
			{
				// Reference comparison: a newly built list always raises the notification, even if
				// its contents match.
				if (value != _indexSelectorViewModels)
				{
					_indexSelectorViewModels = value;
					NotifyPropertyChanged(nameof(IndexSelectors));
				}
			}
		}

		/// <summary>
		/// Creates the view model based on the view which manage sub view and view models
		/// for the plot and markers as well as index selectors This is where the sub view and view models
		/// are created. 
		/// </summary>
		/// <returns>user control representing a trace and associated markers and index selectors.</returns>
		public UserControl CreateResultView()
		{
			// Child views must exist before the container view binds to their properties.
			CreateChildrenViews();
			return new TraceContainerView(this);
		}

		/// <summary>
		/// Creates a collection of user controls comprising the result views options that
		/// captures any interactive user configurable results options.
		/// </summary>
		/// <returns>Collection of user controls.</returns>
		public IEnumerable<UserControl> CreateResultsOptionsView()
		{
			return new[] { CreateTraceLegendSeparator(), new TraceLegendView(this), new TraceOptionsView(this) };
		}

		/// <summary>
		/// We call the initialize view on all child view models. Initialize view
		/// is how we sync up view attributes to driver attributes.
		/// </summary>
		public void InitializeView(IArrayAttribute<int> selectedIndicesArrayAttribute)
		{
			// The trace is initialized before the new selected-indices attribute is stored, and
			// UpdateIndexSelectors must come after so it reads the new attribute.
			TraceViewModel?.InitializeView();
			_selectedIndicesArrayAttribute = selectedIndicesArrayAttribute;
			_markerConfigurationViewModel?.InitializeView();
			_markerResultViewModel?.InitializeView();
			UpdateIndexSelectors();
			// Going through the setter raises the change notification so the marker panel is
			// hidden in the view.
			IsMarkerConfigurationVisible = false;
		}

		/// <summary>
		/// This is called when the attribute collection has been resized in tier 1 UI.
		/// </summary>
		public void OnAttributeCollectionResize()
		{
			// With no index attributes there are no selectors to rebuild.
			if(_indexAttributes.Any())
			{
				UpdateIndexSelectors();
			}
		}

		/// <summary>
		/// Called when attributes have changed. We listen for attributes we care about and update
		/// our view models accordingly.
		/// </summary>
		/// <param name="instrument">current instrument session</param>
		/// <param name="attributes">attributes retrieved from the driver</param>
		public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
		{
			if(_markerConfigurationViewModel is not null)
			{
				_markerConfigurationViewModel.OnChangeAttributes(instrument, attributes);
			}

			if(_markerResultViewModel is not null)
			{
				_markerResultViewModel.OnChangeAttributes(instrument, attributes);
			}

			if(_primaryResultsViewModel is not null)
			{
				_primaryResultsViewModel.OnChangeAttributes(instrument, attributes);
			}

			if(TraceViewModel is not null)
			{
				TraceViewModel.OnChangeAttributes(instrument, attributes);
			}

			// TraceViewModel is dereferenced here without the null check used above, so a trace
			// view model is required.
			var selectedIndices = IndexSelectors.Select(x => x.SelectedValue);
			TraceViewModel.UpdateData(selectedIndices);
		}

		/// <summary>
		/// This is called whenever a resize happens. We need to make sure the index selectors are still
		/// valid in terms of min, max and current value.
		/// </summary>
		public void OnIndexSelectorChange()
		{
			UpdateIndexSelectors();
		}

		/// <summary>
		/// This is called when the inspector is closed. We need to let all child view models know so they can
		/// clean up if needed.
		/// </summary>
		public void FinalizeViewModel()
		{
			if(_markerConfigurationViewModel is not null)
			{
				_markerConfigurationViewModel.FinalizeViewModel();
			}

			if(_markerResultViewModel is not null)
			{
				_markerResultViewModel.FinalizeViewModel();
			}

			if(_primaryResultsViewModel is not null)
			{
				_primaryResultsViewModel.FinalizeViewModel();
			}

			if(TraceViewModel is not null)
			{
				TraceViewModel.FinalizeViewModel();
			}
		}

		/// <summary>
		/// We have a few view models sitting here. Index selectors, the trace view model and the marker view model. 
		/// This will create all these view models. Right now the interface for the index selectors is
		/// such that it doesn't look at the driver attributes yet and further interactions graply down the
		/// hierarchy need to happen through child view models. 
		///
		/// </summary>
		private void CreateChildrenViewModels()
		{
			// TraceViewModel is assigned first because CreateIndexSelectors below reads it.
			TraceViewModel = _trace.CreateTraceViewModel(_instrumentViewModel);
			_primaryResultsViewModel = new PrimaryResultsViewModel(_instrumentViewModel, _measurement.PrimaryResultsAttributes);

			// Marker view models exist only for traces that support markers; every later use of
			// them is null-checked.
			if(_trace.SupportsMarker)
			{
				var markerIndexAttribute = _trace.MarkerIndexAttribute;
				_markerConfigurationViewModel = new MarkerConfigurationViewModel(
					_instrumentViewModel,
					markerIndexAttribute,
					_trace.MarkerCollection,
					_trace.AssociatedMarkerTrace,
					_trace.SupportsPeakSearchOperations);
				_markerResultViewModel = new MarkerResultViewModel(
					_instrumentViewModel,
					markerIndexAttribute,
					_trace.MarkerCollection,
					_trace.AssociatedMarkerTrace);
			}

			CreateIndexSelectors();
		}

		/// <summary>
		/// Creates a visual seperator for the options row. This is a vertical bar seperating the index selectors and the legend. 
		/// </summary>
		/// <returns>Usercontrol containing the rectangle as the content.</returns>
		private UserControl CreateTraceLegendSeparator()
		{
			var rect = new Rectangle
			{
				Style = RFSigAnResources.GetReference().Get<Style>("TraceLegendSeparator")
			};
			
			// MinWidth keeps the separator from collapsing to zero width inside the options row.
			return new UserControl
			{
				Content = rect,
				DataContext = this,
				MinWidth = 1,
				Margin = new Thickness(5, 5, 5, 5)
			};
		}

		/// <summary>
		/// Creates whatever child UIs we want to show. These UIs are initially hidden.
		/// </summary>
		private void CreateIndexSelectors()
		{
			//Ask the trace to get us a list of index attributes based on the selected indices.
			_indexAttributes = TraceViewModel.UpdateIndexAttributes(_selectedIndicesArrayAttribute.CurrentValue);
			CreateIndexSelectorViewModels();
		}

		/// <summary>
		/// We create all the sub views that manage different portions of the hieararchy.
		/// </summary>
		private void CreateChildrenViews()
		{
			if(_markerConfigurationViewModel is not null)
			{
				MarkerConfigurationView = new MarkerConfigurationView(_markerConfigurationViewModel);
			}

			// The label is stored in Tag so the host can identify which trace the view shows.
			TraceView = TraceViewModel.CreateTraceView();
			TraceView.Tag = TraceViewModel.Label;

			if(_markerResultViewModel is not null)
			{
				MarkerResultView = new MarkerResultView(_markerResultViewModel);
			}

			PrimaryResultsView = new PrimaryResultsView(_primaryResultsViewModel);
		}

		/// <summary>
		/// when the markers are visible, we pass it to the child to let it know it needs to setup its
		/// view binding otherwise we don't bother (and don't want to create its view since its expensive).
		/// </summary>
		private void OnMarkerConfigurationVisible()
		{
			if(_markerConfigurationViewModel is not null)
			{
				_markerConfigurationViewModel.OnVisible();
			}
		}

		/// <summary>
		/// We ask the selected trace for its list of indices attributes, we do bounds checking if they are 
		/// out of bounds we change the current value, we then create the attribute view (where the dropdown comes from)
		/// </summary>
		private void UpdateIndexSelectors()
		{
			//Ask the trace to get us a list of index attributes based on the selected indices.
			var indexAttributes = TraceViewModel.UpdateIndexAttributes(IndexSelectors.Select(x => x.SelectedValue)).ToList();
			// Coercion happens before the selectors are rebuilt, so the new selectors start from
			// the coerced values.
			ValidateAndCoerceIndexAttributes(indexAttributes, _selectedIndicesArrayAttribute.CurrentValue);
			_indexAttributes = indexAttributes;
			// Deferred: this reads CurrentValue each time it is enumerated, both in the comparison
			// and inside the update action.
			var selectedIndices = _indexAttributes.Select(x => x.CurrentValue);
			CreateIndexSelectorViewModels();

			TraceViewModel.UpdateData(IndexSelectors.Select(x => x.SelectedValue));
			// It is possible the selection of the indexer requests a change in the subsetted
			// hardware columns.  If there is a change, request the changed subset of attributes.
			if (!selectedIndices.SequenceEqual(_selectedIndicesArrayAttribute.CurrentValue))
            {
				var action = new UpdateAction(() =>
				{
					_selectedIndicesArrayAttribute.CurrentValue = selectedIndices.ToArray();
				}, UpdateBehavior.SingleAttributeImmediately);
				_instrumentViewModel.Instrument.UpdateHardwareWithAction(action);
			}
		}

		/// <summary>
		/// Create the individual index seelctor view models based on index selected indices
		/// </summary>
		private void CreateIndexSelectorViewModels()
		{
			var indexSelectorViewModels = new List<IIndexSelectorViewModel>();
			foreach (var indexAttribute in _indexAttributes)
			{
				indexSelectorViewModels.Add(new IndexSelectorViewModel(indexAttribute, this));
			}
			IndexSelectors = indexSelectorViewModels;
		}

		/// <summary>
		/// Checks to see if the current value for an attribute has changed and then resets all subsequent
		/// attribute valuess to 0.
		/// </summary>
		private void ValidateAndCoerceIndexAttributes(IEnumerable<IEnumAttribute<int>> newEnumAttributes, IEnumerable<int> oldEnumAttributeValues)
		{
			// Compares position by position only over the shorter of the two lengths. When index i
			// differs from its old value, every later index is reset to 0. Example: old values
			// 2,1,3 and new values 2,4,3 become 2,4,0.
			int maxAttributeLength = newEnumAttributes.Count();
			int selectedValuesLength = oldEnumAttributeValues.Count();
			bool bResetSubsequentAttributesFlag = false;

			for (var i = 0; i < maxAttributeLength && i < selectedValuesLength; i++)
			{
				if (bResetSubsequentAttributesFlag)
				{
					// A reset to 0 can itself make this index differ from its old value, which
					// keeps the reset going for the rest.
					newEnumAttributes.ElementAt(i).CurrentValue = 0;
				}

				if (newEnumAttributes.ElementAt(i).CurrentValue != oldEnumAttributeValues.ElementAt(i))
				{
					bResetSubsequentAttributesFlag = true;
				}
			}
	    }
	}
}
