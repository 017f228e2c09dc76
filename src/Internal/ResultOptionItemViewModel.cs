/*
 * Models a selection tree for result options. Setting an item pushes the value down to its
 * children, marks each ancestor selected if any of its children is selected, and toggles Viewable
 * on the model attributes attached to items that changed. Parents re-raise their children's
 * property changes, so listeners on the root hear changes anywhere in the tree.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
	internal sealed class ResultOptionItemViewModel : IResultOptionItemViewModel
	{
        /// <summary>
        /// Raised once after a full IsSelected update, following the individual IsSelected
        /// notifications, so listeners can refresh in one step.
        /// </summary>
        public static string AllSelectionsUpdated = "AllSelectionsUpdated";
		
		private bool _isSelected;
		private readonly ObservableCollection<IResultOptionItemViewModel> _children = new ObservableCollection<IResultOptionItemViewModel>();
        private readonly System.Collections.Generic.IList<IViewModelAttribute> _viewModelAttributes = new System.Collections.Generic.List<IViewModelAttribute>();

        public event PropertyChangedEventHandler PropertyChanged;

        private void ItemPropertyChangeHandler(object sender, PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    
        public ResultOptionItemViewModel() : this("Empty")
        {
        }

		public ResultOptionItemViewModel(string name)
		{
			_isSelected = true;
			Name = name;
		}

		public ObservableCollection<IResultOptionItemViewModel> Children => _children;

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				UpdateSelection(value);
				UpdateChildrenSelection();
				UpdateParentSelection();
				NotifyPropertyChanged(AllSelectionsUpdated);
			}
		}

		public string Name { get; }

		public IResultOptionItemViewModel Parent { get; set; }

		public void AddAttribute(IViewModelAttribute viewModelAttribute)
		{
			_viewModelAttributes.Add(viewModelAttribute);
		}

		public void AddChild(IResultOptionItemViewModel resultOptionItemViewModel)
		{
			// Subscribing here makes this item re-raise the child's notifications with itself as
			// sender.
			resultOptionItemViewModel.PropertyChanged += ItemPropertyChangeHandler;
			resultOptionItemViewModel.Parent = this;
			_children.Add(resultOptionItemViewModel);
		}

		public void AddChild(IViewModelAttribute viewModelAttribute)
		{
            var child = new ResultOptionItemViewModel(viewModelAttribute.ColumnGroupingName);
			AddChild(child);
			child.AddAttribute(viewModelAttribute);
		}

		public void UpdateChildrenSelection()
		{
			// A child that already matches is skipped, together with its whole subtree.
			foreach (var child in Children)
            {
                if (child.IsSelected != IsSelected)
                {
                    child.UpdateSelection(IsSelected);
                    child.UpdateChildrenSelection();
                }
            }
		}

		public void UpdateParentSelection()
		{
            if (Parent == null)
            {
                return;
            }

            // Example: with children A and B selected, clearing A leaves the parent selected
            // because B still is. Clearing B then clears the parent, and the check repeats upward.
            var isAnyChildSelected = Parent.Children.Any(child => child.IsSelected == true);
            Parent.UpdateSelection(isAnyChildSelected);
            Parent.UpdateParentSelection();
		}

		public void UpdateSelection(bool selectionValue)
		{
			// Returns before touching attributes or raising events when the value is unchanged.
			if (_isSelected == selectionValue)
			{
				return;
			}
			
			_isSelected = selectionValue;
            _viewModelAttributes.ForEach(viewModelAttribute =>
            {
                // Only the first model attribute of each view model attribute is shown or hidden.
                viewModelAttribute.GetModelAttributes().First().Viewable = selectionValue;
            });
			NotifyPropertyChanged(nameof(IsSelected));
		}
		
		private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
