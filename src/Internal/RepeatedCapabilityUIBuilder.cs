/*
 * Produces the view model attribute list that places a repeated-capability control on a tier-two
 * page. It reuses a control saved under the same identifier instead of building a new one.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class RepeatedCapabilityUIBuilder
    {
        private readonly TierTwoMementoManager _tierTwoMementoManager;
        private readonly IInstrumentViewModelInternal _instrumentViewModel;

        public RepeatedCapabilityUIBuilder(IInstrumentViewModelInternal instrumentViewModel,
            TierTwoMementoManager tierTwoMementoManager)
        {
            _instrumentViewModel = instrumentViewModel;
            _tierTwoMementoManager = tierTwoMementoManager;
        }

        public IEnumerable<IViewModelAttribute> Build(string uniqueIdentifier, string treeRootNodeName, 
            IReadOnlyCollection<IRepeatedAttributesCollection> repeatedAttributesCollections,
            ViewModelAttributeListCreatorDelegate rootTreeItemViewModelAttributesCreator)
        {
            var tierTwoViewModelAttributeBuilder =
                new TierTwoViewModelAttributeBuilder(_instrumentViewModel.Instrument);

            // A missing memento, or one whose state is not a RepeatedCapabilityUI, yields null,
            // and a fresh view model and control are built. The memento exists only while a
            // previous control is loaded, since that control saves and removes it itself.
            var repeatedCapabilityUi = 
                _tierTwoMementoManager.RetrieveMemento(uniqueIdentifier)?.State as RepeatedCapabilityUI;
            if (repeatedCapabilityUi == null)
            {
                var repeatedCapabilityUiViewModel = new RepeatedCapabilityUIViewModel(_tierTwoMementoManager, 
                    uniqueIdentifier, treeRootNodeName, repeatedAttributesCollections, _instrumentViewModel, 
                    rootTreeItemViewModelAttributesCreator);

                repeatedCapabilityUi = new RepeatedCapabilityUI(repeatedCapabilityUiViewModel);
            }
            tierTwoViewModelAttributeBuilder.AddCustomItem(repeatedCapabilityUi);

            return tierTwoViewModelAttributeBuilder.ViewModelAttributes;
        }
    }
}
