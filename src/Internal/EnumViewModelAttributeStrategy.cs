/*
 * Adapts an enum attribute for display, swapping empty enum strings for a placeholder resource
 * string. CurrentValueAsString and SupportedValuesAndInformation show the placeholder wherever the
 * attribute has an empty string. CreateUpdateAction maps the placeholder back to an empty string,
 * then looks for a supported value whose string matches, ignoring case. If one matches, it sends
 * the enum key to the attribute; if none does, it passes the raw string on. State and restore
 * requests go straight through to the attribute.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class EnumViewModelAttributeStrategy<TEnumType> : IEnumViewModelAttributeStrategy
    {
        readonly IEnumAttribute<TEnumType> _attribute;

        public EnumViewModelAttributeStrategy(IEnumAttribute<TEnumType> attribute)
        {
            _attribute = attribute;
        }

        public string CurrentValueAsString
        {
            get
            {
                // An empty current value shows as the placeholder so the user sees more than a
                // blank cell.
                return (_attribute.CurrentValueAsString.Equals(string.Empty)) ? Resources.Strings.EmptyStringEnumDisplay : _attribute.CurrentValueAsString;
            }
        }

        public AttributeStateNotification State
        {
            get
            {
                return _attribute.State;
            }
        }

        public IEnumerable<IEnumValueInformation> SupportedValuesAndInformation
        {
            get
            {
                // A new collection is built on each get, so callers never get a shared or live
                // list.
                var supportedEnums = new ObservableCollection<IEnumValueInformation>();

                foreach (var enumValueInfo in _attribute.SupportedEnumValueInformationPairs.Values)
                {
                    // The placeholder is set on the new EnumValueInformation built from each
                    // entry, not on the attribute's own entry.
                    var safeEnumValueInfo = new EnumValueInformation(enumValueInfo);
                    if (safeEnumValueInfo.ValueAsString.Equals(string.Empty))
                    {
                        safeEnumValueInfo.ValueAsString = Resources.Strings.EmptyStringEnumDisplay;
                    }
                    supportedEnums.Add(safeEnumValueInfo);
                }

                return supportedEnums;
            }
        }

        public IUpdateAction CreateUpdateAction(object value, Action completion)
        {
            // A null value throws here. A value equal to the placeholder becomes an empty string
            // so it can match the real empty enum value.
            value = value.Equals(Resources.Strings.EmptyStringEnumDisplay) ? string.Empty : value;
            // The (string) cast throws for values that are not strings. The match ignores case, so
            // "auto" finds an entry whose string is "Auto".
            var valueAsEnum = _attribute.SupportedEnumValueInformationPairs.FirstOrDefault(kvp => string.Equals((string)value, kvp.Value.ValueAsString, StringComparison.OrdinalIgnoreCase));

            // An unmatched value yields the default pair, and that case falls back to the string
            // overload, so the attribute itself decides what to do with unknown text.
            if (valueAsEnum.Equals(default(KeyValuePair<TEnumType, IEnumValueInformation>)))
            {
                return _attribute.CreateUpdateAction(value as string, completion);
            }

            return _attribute.CreateUpdateAction(valueAsEnum.Key, completion);
        }

        public IUpdateAction CreateRestoreValueUpdateAction(Action completion)
        {
            return _attribute.CreateRestoreValueUpdateAction(completion);
        }
    }
}
