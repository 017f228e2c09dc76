/*
 * Builds view-model attributes for the viewable results attributes of an instrument and registers
 * their action lists with the instrument view model. FinalizeViewModel removes those action lists
 * again. The constructor creates the attributes and registers the lists in one pass, so
 * FinalizeViewModel is the only step needed to undo it. OnChangeAttributes does nothing here.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PrimaryResultsViewModel: BaseViewModel, IInstrumentAttributeObserver, IFinalizeViewModelObserver
    {
        /// <summary>
        /// These are primary results like center frequency and resolution bandwidth
        /// </summary>
        /// <param name="resultsAttributes"></param>
        public PrimaryResultsViewModel(IInstrumentViewModel instrumentViewModel, IEnumerable<IDriverAttribute> resultsAttributes)
        {
            _instrumentViewModel = instrumentViewModel;
            _resultsAttributes = resultsAttributes;
            CreatePrimaryResultsViewModelAttributes();
        }

        private void CreatePrimaryResultsViewModelAttributes()
        {
            // Drops non-viewable attributes and creates each view-model attribute against the
            // instrument; ToArray fixes the set, so the instances that get action lists are the
            // same ones exposed for binding.
            PrimaryResultsAttributeViewModels = _resultsAttributes.Where(resultsAttribute => resultsAttribute.Viewable)
                .Select(resultsAttribute => resultsAttribute.CreateViewModelAttribute(_instrumentViewModel.Instrument))
                .ToArray();
            AddViewPanelActionLists(PrimaryResultsAttributeViewModels);

        }

        private void AddViewPanelActionLists(IEnumerable<IViewModelAttribute> viewModelAttributes)
        {
            // A new list replaces any earlier one and records every registered action list, so
            // ClearViewPanelActionLists removes exactly those.
            _attributeActionList = new List<IViewModelAttributeActionList>();
            foreach (var viewModelAttribute in viewModelAttributes)
            {
                _attributeActionList.AddRange(viewModelAttribute.CreateViewModelAttributeActionLists());
            }

            foreach (var actionList in _attributeActionList)
            {
                _instrumentViewModel.AddAttributeActionList(actionList);
            }
        }

        private void ClearViewPanelActionLists()
        {
            // The list is null only if no lists were created; it is not emptied after removal, so
            // a second call removes the same lists again.
            if (_attributeActionList != null)
            {
                foreach (var action in _attributeActionList)
                {
                    _instrumentViewModel.RemoveAttributeActionList(action);
                }
            }
        }

        public IEnumerable<IViewModelAttribute> PrimaryResultsAttributeViewModels { get; private set; }

        public void FinalizeViewModel()
        {
            ClearViewPanelActionLists();
        }

        public void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {

        }

        private readonly IInstrumentViewModel _instrumentViewModel;
        private readonly IEnumerable<IDriverAttribute> _resultsAttributes;
        private List<IViewModelAttributeActionList> _attributeActionList;
    }
}
