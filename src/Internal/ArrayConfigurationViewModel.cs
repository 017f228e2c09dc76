/*
 * Backs an array editor for a struct-typed view model attribute. The add and remove commands copy
 * the current array into a list, edit the copy and assign a new array back to CurrentValue, so
 * each edit replaces the whole value. A disposable action list is created from the instrument view
 * model when one is given and released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RelayCommand = NationalInstruments.RelayCommand;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ArrayConfigurationViewModel<TData> : BaseViewModel, IArrayConfigurationViewModel, IDisposable
        where TData : struct
    {
        private readonly IDisposable _actionList;

        public ArrayConfigurationViewModel(BaseArrayViewModelAttribute<TData> viewModelAttribute, IInstrumentViewModel instrumentViewModel)
        {
            ViewModelAttribute = viewModelAttribute;
            AddCommand = new RelayCommand(OnAdd, o => true);
            RemoveCommand = new RelayCommand(OnDelete, CanDelete);
            _actionList = instrumentViewModel?.CreateDisposableViewModelActionList(viewModelAttribute);
        }

        public RelayCommand RemoveCommand { get; private set; }

        public RelayCommand AddCommand { get; private set; }

        public BaseArrayViewModelAttribute<TData> ViewModelAttribute { get; private set; }

        public void Dispose()
        {
            _actionList?.Dispose();
        }

        private void OnAdd(object p)
        {
            var arrayIndexData = p as Controls.Primitives.ArrayIndexData;
            var newElements = new List<TData>(ViewModelAttribute.CurrentValue);
            // Add duplicates the element at the given index. For [5,7,9] at index 1 the result is
            // [5,7,7,9]. An index at or past the end instead copies the first element to the
            // front, giving [5,5,7,9]. An empty array becomes a single default value.
            if (ViewModelAttribute.CurrentValue.Length > arrayIndexData.Index)
            {
                newElements.Insert(arrayIndexData.Index, ViewModelAttribute.CurrentValue[arrayIndexData.Index]);
            }
            else
            {
                newElements.Insert(0, ViewModelAttribute.CurrentValue.Any() ? ViewModelAttribute.CurrentValue[0] : default(TData));
            }

            ViewModelAttribute.CurrentValue = newElements.ToArray();
        }

        private void OnDelete(object p)
        {
            var arrayIndexData = p as Controls.Primitives.ArrayIndexData;
            var newElements = new List<TData>(ViewModelAttribute.CurrentValue);
            // Safe from index errors only because CanDelete keeps the command disabled when the
            // index is outside the array.
            newElements.RemoveAt(arrayIndexData.Index);
            ViewModelAttribute.CurrentValue = newElements.ToArray();
        }

        private bool CanDelete(object p)
        {
            // For a three-element array, indexes 0 to 2 enable delete and index 3 does not. The
            // cast throws if the parameter is not ArrayIndexData.
            return ViewModelAttribute.CurrentValue.Length > ((Controls.Primitives.ArrayIndexData)p).Index;
        }
    }
}
