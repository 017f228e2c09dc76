// Stand-in for the host framework's factory of attributes.
using System.Collections.Generic;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates attributes of each kind.
    /// </summary>
    public static class AttributeFactory
    {
        /// <summary>
        /// Creates an array attribute.
        /// </summary>
        public static IArrayAttribute<T> CreateArrayAttribute<T>(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, T[] value, bool availableInMonitorMode = true)
        {
            return new ArrayAttribute<T>(accessBehavior, updateBehavior, helpSource, value, availableInMonitorMode);
        }

        /// <summary>
        /// Creates a boolean attribute with the texts shown for true and false.
        /// </summary>
        public static IBooleanAttribute CreateBooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, bool initialValue, string trueValueAsString = "", string falseValueAsString = "", bool availableInMonitorMode = true)
        {
            return new BooleanAttribute(accessBehavior, updateBehavior, helpSource, initialValue, trueValueAsString, falseValueAsString, availableInMonitorMode);
        }

        /// <summary>
        /// Creates a double attribute with the given units.
        /// </summary>
        public static IDoubleAttribute CreateDoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, IUnits units, double minimum, double maximum, double value)
        {
            var attribute = new DoubleAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, 0, null);
            attribute.Units = units;
            return attribute;
        }

        /// <summary>
        /// Creates a double attribute with the given formatter, whose units it takes.
        /// </summary>
        public static IDoubleAttribute CreateDoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, double minimum, double maximum, double value, DoubleValueFormatter valueFormatter)
        {
            return new DoubleAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, 0, valueFormatter);
        }

        /// <summary>
        /// Creates an enum attribute from values and their display texts. The stand-in registers no attribute states, so
        /// <paramref name="defineDefaultStateWhenRegistering"/> changes nothing.
        /// </summary>
        public static IEnumAttribute<T> CreateEnumAttribute<T>(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, IDictionary<T, string> enumValuePairs, T value, bool defineDefaultStateWhenRegistering = true)
        {
            return new EnumAttribute<T>(accessBehavior, updateBehavior, helpSource, enumValuePairs, value);
        }

        /// <summary>
        /// Creates an enum attribute from values and their display information. The stand-in registers no attribute
        /// states, so <paramref name="defineDefaultStateWhenRegistering"/> changes nothing.
        /// </summary>
        public static IEnumAttribute<T> CreateEnumAttribute<T>(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, IDictionary<T, IEnumValueInformation> enumValueInformationPairs, T value, bool defineDefaultStateWhenRegistering = true)
        {
            return new EnumAttribute<T>(accessBehavior, updateBehavior, helpSource, enumValueInformationPairs, value);
        }

        /// <summary>
        /// Creates an integer attribute.
        /// </summary>
        public static IIntegerAttribute CreateIntegerAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, IUnits units, long minimum, long maximum, long value)
        {
            var attribute = new IntegerAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, 1, null);
            attribute.Units = units;
            return attribute;
        }

        /// <summary>
        /// Creates an integer attribute that coerces values into its range.
        /// </summary>
        public static IIntegerAttribute CreateIntegerCoercibleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, IUnits units, long minimum, long maximum, long value)
        {
            var attribute = new IntegerCoercibleAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, 1, null);
            attribute.Units = units;
            return attribute;
        }

        /// <summary>
        /// Creates a boolean attribute whose value is kept in the preferences under the given name.
        /// </summary>
        public static IBooleanAttribute CreatePersistentBooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, bool value, string preferenceName)
        {
            return new PreferenceBooleanAttribute(accessBehavior, updateBehavior, helpSource, value, preferenceName);
        }

        /// <summary>
        /// Creates a double attribute whose value is kept in the preferences under the given name.
        /// </summary>
        public static IDoubleAttribute CreatePersistentDoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, IUnits units, double minimum, double maximum, double value, string preferenceName)
        {
            var attribute = new PreferenceDoubleAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, preferenceName);
            attribute.Units = units;
            return attribute;
        }

        /// <summary>
        /// Creates a string attribute.
        /// </summary>
        public static IStringAttribute CreateStringAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, string value)
        {
            return new StringAttribute(accessBehavior, updateBehavior, helpSource, value);
        }
    }
}
