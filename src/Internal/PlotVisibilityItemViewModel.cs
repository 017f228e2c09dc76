/*
 * Presents one plot specification as an entry in a plot visibility list. Label and viewability are
 * read live from the specification, while the colour and the boolean visibility attribute are
 * fixed at construction.
 */
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class PlotVisibilityItemViewModel : BaseViewModel, IPlotVisibilityItemViewModel
    {
        private readonly IPlotSpecification _plotSpecification;

        public PlotVisibilityItemViewModel(IPlotSpecification plotSpecification, string plotColor,
            IInstrumentViewModel instrumentViewModel)
        {
            _plotSpecification = plotSpecification;
            PlotColor = plotColor;
            // This cast throws InvalidCastException if the specification's visibility attribute
            // does not implement IBooleanViewModelAttributeFactory.
            PlotVisible = ((IBooleanViewModelAttributeFactory)plotSpecification.VisibilityAttribute).CreateBooleanViewModelAttribute(instrumentViewModel.Instrument);
        }

        #region IPlotVisibilityItemViewModel

        /// <summary>
        /// Alias and Name both return the same label.
        /// </summary>
        public string Alias => _plotSpecification.Label;

        public string Name => _plotSpecification.Label;

        public bool IsPlotItemVisible => _plotSpecification.Viewable;

        public string PlotColor { get; }
        public string PlotVisibilityGroupLabel => string.Empty;

        public bool EnabledInPlotVisibilityList => true;

        public PlotType PlotType => PlotType.None;

        public IBooleanViewModelAttribute PlotVisible { get; }

        public bool Contains(IPlotSpecification plotSpecification)
        {
            // The operands are interface-typed, so this compares references. An equal but separate
            // specification does not match.
            return _plotSpecification == plotSpecification;
        }

        #endregion
    }
}
