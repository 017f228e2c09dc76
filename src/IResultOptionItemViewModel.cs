using System.ComponentModel;
using System.Collections.ObjectModel;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A node in a tree of result options with a three-way selection rule: selecting a node selects
    /// its whole subtree, and a parent's selection follows its children.
    /// </summary>
    public interface IResultOptionItemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Collection of child items
        /// </summary>
        ObservableCollection<IResultOptionItemViewModel> Children { get; }

        /// <summary>
        /// Indicates whether the user has selected the current item
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Name of the current item
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Parent item of the current item
        /// </summary>
        IResultOptionItemViewModel Parent { get; set; }

        /// <summary>
        /// Adds a view model attribute to this item and the item's parents.
        /// </summary>
        /// <param name="viewModelAttribute"></param>
        void AddAttribute(IViewModelAttribute viewModelAttribute);

        /// <summary>
        /// Adds a settings panel item as a child of the caller viewmodel
        /// </summary>
        /// <param name="resultOptionItemViewModel">The settings panel item to be added</param>
        void AddChild(IResultOptionItemViewModel resultOptionItemViewModel);

        /// <summary>
        /// Adds a settings panel item as a child of the caller viewmodel
        /// </summary>
        /// <param name="viewModelAttribute">The view model attribute associated with the settings panel item to be added</param>
        void AddChild(IViewModelAttribute viewModelAttribute);

        /// <summary>
        /// Set the current item's selection based on the children's selection.
        /// </summary>
        void UpdateChildrenSelection();

        /// <summary>
        /// Set the parents of the current item's selection based on the current item's selection.
        /// </summary>
        void UpdateParentSelection();

        /// <summary>
        /// Set the curernt item's selection and its children's selection.
        /// </summary>
        /// <param name="selectionValue"></param>
        void UpdateSelection(bool selectionValue);
    }
}
