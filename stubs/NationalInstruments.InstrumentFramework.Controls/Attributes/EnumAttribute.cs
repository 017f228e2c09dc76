// Stand-in for the host framework's enum attribute.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds one of a set of supported values, each with display information.
    /// </summary>
    /// <typeparam name="T">The type of the values.</typeparam>
    public class EnumAttribute<T> : Attribute<T>, IEnumAttribute<T>
    {
        private Dictionary<T, IEnumValueInformation> supportedValues;

        /// <summary>
        /// Creates an enum attribute from values and their display texts.
        /// </summary>
        public EnumAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, IDictionary<T, string> enumValuePairs, T value, bool availableInMonitorMode = true)
            : this(accessBehavior, updateBehavior, helpSource, ConvertEnumStringsToInformationPairs(enumValuePairs), value, availableInMonitorMode)
        {
        }

        /// <summary>
        /// Creates an enum attribute from values and their display information.
        /// </summary>
        public EnumAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, IDictionary<T, IEnumValueInformation> enumValueInformationPairs, T value, bool availableInMonitorMode = true)
            : base(accessBehavior, updateBehavior, helpSource, value, availableInMonitorMode)
        {
            this.supportedValues = new Dictionary<T, IEnumValueInformation>(enumValueInformationPairs);
        }

        /// <summary>
        /// Creates a copy of another enum attribute.
        /// </summary>
        public EnumAttribute(EnumAttribute<T> that)
            : base(that)
        {
            this.supportedValues = new Dictionary<T, IEnumValueInformation>(that.supportedValues);
        }

        /// <inheritdoc/>
        public string CurrentValueAsString => this.CurrentValue != null && this.supportedValues.TryGetValue(this.CurrentValue, out var information)
            ? information.ValueAsString
            : this.CurrentValue?.ToString() ?? string.Empty;

        /// <inheritdoc/>
        public IReadOnlyDictionary<T, IEnumValueInformation> SupportedEnumValueInformationPairs => this.supportedValues;

        /// <inheritdoc/>
        public AttributeStateNotification State => null;

        /// <summary>
        /// Turns values and display texts into values and display information.
        /// </summary>
        public static IDictionary<T, IEnumValueInformation> ConvertEnumStringsToInformationPairs(IDictionary<T, string> enumValuePairs)
        {
            return enumValuePairs.ToDictionary(pair => pair.Key, pair => (IEnumValueInformation)new EnumValueInformation(pair.Value));
        }

        /// <summary>
        /// Turns values into values and display information, each shown by its name.
        /// </summary>
        public static IDictionary<T, IEnumValueInformation> ConvertEnumStringsToInformationPairs(IEnumerable<T> enumValues)
        {
            return enumValues.ToDictionary(value => value, value => (IEnumValueInformation)new EnumValueInformation(value.ToString()));
        }

        /// <inheritdoc/>
        public void CoerceAndUpdateValue(T value)
        {
            if (value != null && this.supportedValues.ContainsKey(value))
            {
                this.CurrentValue = value;
            }
            else if ((this.CurrentValue == null || !this.supportedValues.ContainsKey(this.CurrentValue)) && this.supportedValues.Count > 0)
            {
                this.CurrentValue = this.supportedValues.Keys.First();
            }
        }

        /// <inheritdoc/>
        public void UpdateSupportedEnumValuePairsAndValue(IDictionary<T, string> enumValuePairs, T value)
        {
            this.supportedValues = new Dictionary<T, IEnumValueInformation>(ConvertEnumStringsToInformationPairs(enumValuePairs));
            this.ForceCurrentValue(value);
        }

        /// <summary>
        /// Creates the update that sets a value, given either as a value or as its display text.
        /// </summary>
        public override IUpdateAction CreateUpdateAction(object value, Action completion)
        {
            return new UpdateAction(() => this.CurrentValue = this.ToValue(value), completion, this.UpdateBehavior);
        }

        /// <inheritdoc/>
        public IEnumViewModelAttribute CreateEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null, string name = null, EnumControlType controlType = EnumControlType.ComboBox, ViewModelAttributeOptions options = ViewModelAttributeOptions.None)
        {
            return new EnumViewModelAttribute<T>(attributeUpdateStrategy, this, parent, name ?? this.Label, controlType, options, false);
        }

        /// <inheritdoc/>
        public IEnumViewModelAttribute CreateReadOnlyEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name)
        {
            return new EnumViewModelAttribute<T>(attributeUpdateStrategy, this, parent, name, EnumControlType.ComboBox, ViewModelAttributeOptions.None, true);
        }

        /// <inheritdoc/>
        public override IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null)
        {
            return this.CreateEnumViewModelAttribute(attributeUpdateStrategy, parent);
        }

        /// <summary>
        /// Reads the value from the driver; a model attribute has no driver value, so the base keeps its value.
        /// </summary>
        public virtual void Query(IDriverOperations driverOperations)
        {
        }

        /// <inheritdoc/>
        public virtual IEnumAttribute<T> Duplicate()
        {
            return new EnumAttribute<T>(this);
        }

        /// <summary>
        /// Copies the value and the supported values of another enum attribute.
        /// </summary>
        protected override void DeepCopyAttribute(Attribute<T> other)
        {
            if (other is EnumAttribute<T> otherEnum)
            {
                this.supportedValues = new Dictionary<T, IEnumValueInformation>(otherEnum.supportedValues);
            }

            base.DeepCopyAttribute(other);
        }

        private T ToValue(object value)
        {
            if (value is string text && (typeof(T) != typeof(string) || !this.supportedValues.ContainsKey((T)value)))
            {
                var match = this.supportedValues.FirstOrDefault(pair => string.Equals(pair.Value.ValueAsString, text, StringComparison.OrdinalIgnoreCase));
                if (match.Value != null)
                {
                    return match.Key;
                }
            }

            return (T)value;
        }
    }
}
