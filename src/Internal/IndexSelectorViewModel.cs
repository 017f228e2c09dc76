using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class IndexSelectorViewModel : BaseViewModel, IIndexSelectorViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IndexSelectorViewModel"/> class.
        /// </summary>
        /// <param name="enumAttribute">Bound enum attribute</param>
        /// <param name="indexSelectorObserver">Implementation of an observer when index selector changes.</param>
        public IndexSelectorViewModel(IEnumAttribute<int> enumAttribute, IIndexSelectorObserver indexSelectorObserver)
        {
            // The attribute is the single store of the selection, so this view model holds no copy
            // of the selected value.
            _enumAttribute = enumAttribute;
            _indexSelectorObserver = indexSelectorObserver;

            UpdateIndicesDictionary();
        }

        /// <summary>
        /// Gets or sets the selected index.
        /// </summary>
        public int SelectedValue
        {
            get
            {
                return _enumAttribute.CurrentValue;
            }
            set
            {
                // Setting the current value again does nothing, so the observer is only told about
                // real changes.
                if (_enumAttribute.CurrentValue != value)
                {
                    _enumAttribute.CurrentValue = value;
                    NotifyPropertyChanged(nameof(SelectedValue));
                    // The observer runs after the property change is raised, so by then the
                    // attribute already holds the new value.
                    _indexSelectorObserver.OnIndexSelectorChange();
                }
            }
        }

        /// <summary>
        /// Gets or sets the index dictionary.
        /// </summary>
        public IDictionary<int, string> IndicesDictionary
        {
            get
            {
                return _indicesDictionary;
            }
            set
            {
                if (_indicesDictionary != value)
                {
                    _indicesDictionary = value;
                    NotifyPropertyChanged(nameof(IndicesDictionary));
                }
            }
        }

        /// <summary>
        /// Updates the indices dictionary.
        /// </summary>
        private void UpdateIndicesDictionary()
        {
            // Keys and display strings are read from the same dictionary, so both sequences list
            // its entries in the same order and Zip pairs each value with its own string.
            var keys = _enumAttribute.SupportedEnumValueInformationPairs.Keys;
            var values = from value in _enumAttribute.SupportedEnumValueInformationPairs.Values
                         select value.ValueAsString;

            // ToDictionary throws on a duplicate key; none can occur here because the keys come
            // from a dictionary.
            IndicesDictionary = (from pair in keys.Zip(values, (k, v) => new { Key = k, Value = v })
                                 select pair).ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Contains the bound enum attribute.
        /// </summary>
        private readonly IEnumAttribute<int> _enumAttribute;

        /// <summary>
        /// Contains the index selector change observer.
        /// </summary>
        private readonly IIndexSelectorObserver _indexSelectorObserver;

        /// <summary>
        /// Contains indices dictionary.
        /// </summary>
        private IDictionary<int, string> _indicesDictionary;
    }
}
