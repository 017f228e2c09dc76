using System.Collections.Generic;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// X-axis settings of a graph: an auto-scale switch, minimum and maximum attributes of type
    /// <typeparamref name="T"/>, and the X range that the graph shows.
    /// </summary>
    /// <typeparam name="T">The type of the X values.</typeparam>
    public abstract class BaseXAxisGraphConfiguration<T> : IXAxisGraphConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the class with auto-scale on.
        /// </summary>
        protected BaseXAxisGraphConfiguration()
        {
            // Auto-scale starts on, because the minimum and maximum start at 0 and would give an
            // empty range.
            XAxisAutoScaleAttribute = GraphConfigurationAttributeFactory.CreateAutoCheckBox();
        }

        /// <inheritdoc/>
        public abstract IAttribute XAxisMinimumAttribute { get; }

        /// <inheritdoc/>
        public abstract IAttribute XAxisMaximumAttribute { get; }

        /// <inheritdoc/>
        public IBooleanAttribute XAxisAutoScaleAttribute { get; }

        /// <summary>
        /// Gets or sets the X range the graph shows, in the values the graph plots.
        /// </summary>
        public abstract Range<T> XAxisRange { get; set; }

        /// <summary>
        /// Gets the value of the minimum attribute.
        /// </summary>
        public abstract T Min { get; }

        /// <summary>
        /// Gets the value of the maximum attribute.
        /// </summary>
        public abstract T Max { get; }

        /// <inheritdoc/>
        public abstract IViewModelAttribute CreateXAxisMinimumAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel);

        /// <inheritdoc/>
        public abstract IViewModelAttribute CreateXAxisMaximumAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel);

        /// <inheritdoc/>
        public abstract IViewModelAttribute CreateXAxisAutoScaleAttributeViewModelAttribute(IInstrumentViewModel instrumentViewModel);

        /// <summary>
        /// Sets XAxisRange from the minimum and maximum attributes.
        /// </summary>
        /// <param name="valueFormatter">The formatter of the X values the graph shows.</param>
        public abstract void UpdateXAxisRange(ValueFormatter valueFormatter);

        /// <summary>
        /// Writes a range the graph shows into the minimum and maximum attributes, each bounded by
        /// the other end of the range.
        /// </summary>
        /// <param name="valueFormatter">The formatter of the X values the graph shows.</param>
        /// <param name="xAxisRange">The range the graph shows.</param>
        public void UpdateXAxisMinMaxAttributes(ValueFormatter valueFormatter, Range<T> xAxisRange)
        {
            UpdateXAxisMinAttributeRangeAndValue(valueFormatter, xAxisRange);
            UpdateXAxisMaxAttributeRangeAndValue(valueFormatter, xAxisRange);
        }

        /// <inheritdoc/>
        public virtual IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new List<IAttribute> { XAxisAutoScaleAttribute, XAxisMinimumAttribute, XAxisMaximumAttribute };
        }

        /// <inheritdoc/>
        public virtual void ResetValuesToDefault()
        {
            XAxisAutoScaleAttribute.ResetValueToDefault();
            ResetXAxisMinMaxAttributesRangeAndValue();
        }

        /// <inheritdoc/>
        public virtual void RegisterAttributeActionList(IInstrumentViewModel instrumentViewModel, IModelAttributeActionList actionList)
        {
            actionList.Add(XAxisAutoScaleAttribute, () => OnXAxisAutoScaleChange(instrumentViewModel));
        }

        /// <inheritdoc/>
        public virtual void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            var configurationLexicon = (ConfigurationLexicon)lexicon;
            lexicon.ExchangeConfiguration(container, configurationLexicon.XAxisAutoScale, XAxisAutoScaleAttribute, export);

            // With auto-scale on, the manual limits are neither saved nor loaded.
            if (XAxisAutoScaleAttribute.CurrentValue)
            {
                return;
            }

            // On import the limits are widened first, so that a loaded pair is not clamped by the
            // limits in place before.
            if (!export)
            {
                ResetXAxisMinMaxAttributesRangeAndValue();
            }

            lexicon.ExchangeConfiguration(container, configurationLexicon.XAxisMinimum, XAxisMinimumAttribute, export);
            lexicon.ExchangeConfiguration(container, configurationLexicon.XAxisMaximum, XAxisMaximumAttribute, export);
        }

        /// <inheritdoc/>
        public virtual void CheckState()
        {
            SetXAxisMinMaxAttributesAccess();
            HandleOutOfRangeXAxisMinMaxAttributesValue();
        }

        /// <summary>
        /// Puts the minimum and maximum attributes right when they cross each other.
        /// </summary>
        protected abstract void HandleOutOfRangeXAxisMinMaxAttributesValue();

        /// <summary>
        /// Widens the limits of the minimum and maximum attributes and resets their values.
        /// </summary>
        protected abstract void ResetXAxisMinMaxAttributesRangeAndValue();

        /// <summary>
        /// Sets the maximum attribute to the top of the range, bounded below by its bottom.
        /// </summary>
        /// <param name="valueFormatter">The formatter of the X values the graph shows.</param>
        /// <param name="xAxisRange">The range the graph shows.</param>
        protected abstract void UpdateXAxisMaxAttributeRangeAndValue(ValueFormatter valueFormatter, Range<T> xAxisRange);

        /// <summary>
        /// Sets the minimum attribute to the bottom of the range, bounded above by its top.
        /// </summary>
        /// <param name="valueFormatter">The formatter of the X values the graph shows.</param>
        /// <param name="xAxisRange">The range the graph shows.</param>
        protected abstract void UpdateXAxisMinAttributeRangeAndValue(ValueFormatter valueFormatter, Range<T> xAxisRange);

        private void OnXAxisAutoScaleChange(IInstrumentViewModel instrumentViewModel)
        {
            var updateAction = new UpdateAction(SetXAxisMinMaxAttributesAccess, UpdateBehavior.InvalidatesMeasurement);
            instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
        }

        private void SetXAxisMinMaxAttributesAccess()
        {
            // The manual limits can be edited only while auto-scale is off.
            if (XAxisAutoScaleAttribute.CurrentValue)
            {
                XAxisMinimumAttribute.AddAccessModifier(AttributeAccessModifier.Inactive);
                XAxisMaximumAttribute.AddAccessModifier(AttributeAccessModifier.Inactive);
            }
            else
            {
                XAxisMinimumAttribute.RemoveAccessModifier(AttributeAccessModifier.Inactive);
                XAxisMaximumAttribute.RemoveAccessModifier(AttributeAccessModifier.Inactive);
            }
        }
    }
}
