// Stand-in for the host framework's double attribute.
using System;
using System.Globalization;
using NationalInstruments.Controls;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds a double within a range, with units and formatting.
    /// </summary>
    public class DoubleAttribute : NumericAttribute<double>, IDoubleAttribute
    {
        /// <summary>
        /// Creates a double attribute.
        /// </summary>
        public DoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, double minimum, double maximum, double value, double interval, INumericValueFormatter valueFormatter, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, interval, valueFormatter, availableInMonitorMode)
        {
        }

        /// <summary>
        /// Gets the format string set by <see cref="UpdateFormatting"/>; null until then.
        /// </summary>
        internal string FormatString { get; private set; }

        /// <inheritdoc/>
        public void ConvertUnits(Units fromUnits, Units toUnits, Func<Units, Units, double, double> converter)
        {
            this.SetRange(converter(fromUnits, toUnits, this.Minimum), converter(fromUnits, toUnits, this.Maximum));
            this.ForceCurrentValue(converter(fromUnits, toUnits, this.CurrentValue));
            this.Units = UnitsFactory.CreateMetricUnits(toUnits);
        }

        /// <inheritdoc/>
        public void MarkReadOnly()
        {
            this.AddAccessModifier(AttributeAccessModifier.ReadOnly);
        }

        /// <inheritdoc/>
        public void UpdateFormatting(DoubleFormattingMode formattingMode, int numberOfDigits, bool useEngineeringFormat)
        {
            var digits = Math.Max(numberOfDigits, 0).ToString(CultureInfo.InvariantCulture);
            this.FormatString = formattingMode == DoubleFormattingMode.SignificantDigits
                ? (useEngineeringFormat ? "E" + Math.Max(numberOfDigits - 1, 0).ToString(CultureInfo.InvariantCulture) : "G" + digits)
                : "F" + digits;
            this.MarkDirty();
        }

        /// <inheritdoc/>
        public IDoubleViewModelAttribute CreateDoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name, NumericTextBoxInteractionModes interactionModes)
        {
            return new DoubleViewModelAttribute(attributeUpdateStrategy, this, parent, name, false, interactionModes);
        }

        /// <inheritdoc/>
        public IDoubleViewModelAttribute CreateReadOnlyDoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name)
        {
            return new DoubleViewModelAttribute(attributeUpdateStrategy, this, parent, name, true, NumericTextBoxInteractionModes.TextInput);
        }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null)
        {
            return new DoubleViewModelAttribute(attributeUpdateStrategy, this, parent, this.Label, false, NumericTextBoxInteractionModes.TextInput);
        }
    }
}
