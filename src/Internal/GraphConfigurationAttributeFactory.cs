/*
 * Builds preconfigured attributes for graph configuration controls through AttributeFactory:
 * boolean, double, integer and enum kinds, all updating immediately and each given a new
 * HelpSource. Boolean and enum attributes are always read-write, while double and integer ones use
 * InactiveInControllerModeReadOnly access. Double attributes format with significant digits, three
 * unless the caller says otherwise, and omitted limits default to the full range of the limit
 * type.
 */
using System;
using System.Linq;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal;

internal static class GraphConfigurationAttributeFactory
{
    /// <summary>
    /// Significant digits shown by both double formatters when the caller passes no count.
    /// </summary>
    private const int DefaultNumberOfDigits = 3;

    /// <summary>
    /// Creates a read-write boolean labelled AutoScale with an empty second label, starting false
    /// unless the caller passes true.
    /// </summary>
    public static IBooleanAttribute CreateAutoScaleButton(bool defaultAutoScaleValue = false)
    {
        return AttributeFactory.CreateBooleanAttribute(
            AttributeAccessBehavior.AlwaysReadWrite,
            UpdateBehavior.Immediate,
            new HelpSource(),
            defaultAutoScaleValue,
            "AutoScale",
            string.Empty);
    }

    /// <summary>
    /// Creates a boolean that starts true, with the localized On and Off strings as its two labels.
    /// </summary>
    public static IBooleanAttribute CreateAutoCheckBox()
    {
        return AttributeFactory.CreateBooleanAttribute(
            AttributeAccessBehavior.AlwaysReadWrite,
            UpdateBehavior.Immediate,
            new HelpSource(),
            true,
            Strings.On,
            Strings.Off);
    }

    /// <summary>
    /// Single-unit overload: the unit is wrapped in metric units that accept entry prefixes, and
    /// omitted limits fall back to double.MinValue and double.MaxValue, so the value is effectively
    /// unbounded.
    /// </summary>
    public static IDoubleAttribute CreateNumericAttribute(
        double defaultValue,
        Units units = Units.None,
        double minValue = double.MinValue,
        double maxValue = double.MaxValue,
        int numberOfDigits = DefaultNumberOfDigits)
    {
        return AttributeFactory.CreateDoubleAttribute(
            AttributeAccessBehavior.InactiveInControllerModeReadOnly,
            UpdateBehavior.Immediate,
            new HelpSource(),
            minValue,
            maxValue,
            defaultValue,
            NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter(
                UnitsUtility.CreateMetricUnitsWithSupportedEntryPrefixes(units),
                numberOfDigits));
    }

    /// <summary>
    /// Ratio-unit overload: metric units are built from a numerator and a denominator unit, with
    /// false as the third UnitsFactory argument; access, limits and formatting match the
    /// single-unit overload.
    /// </summary>
    public static IDoubleAttribute CreateNumericAttribute(
        double defaultValue,
        Units numeratorUnit,
        Units denominatorUnit,
        double minValue = double.MinValue,
        double maxValue = double.MaxValue,
        int numberOfDigits = DefaultNumberOfDigits)
    {
        return AttributeFactory.CreateDoubleAttribute(
            AttributeAccessBehavior.InactiveInControllerModeReadOnly,
            UpdateBehavior.Immediate,
            new HelpSource(),
            minValue,
            maxValue,
            defaultValue,
            NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter(
                UnitsFactory.CreateMetricUnits(numeratorUnit, denominatorUnit, false),
                numberOfDigits));
    }

    /// <summary>
    /// Limits are long although the default is an int; with no limits given, the attribute accepts
    /// the whole long range.
    /// </summary>
    public static IIntegerAttribute CreateIntegerAttribute(int defaultValue, Units unit, long minValue = long.MinValue, long maxValue = long.MaxValue)
    {
        return AttributeFactory.CreateIntegerAttribute(
            AttributeAccessBehavior.InactiveInControllerModeReadOnly,
            UpdateBehavior.Immediate,
            new HelpSource(),
            UnitsFactory.CreateIntegerUnits(unit),
            minValue,
            maxValue,
            defaultValue);
    }

    /// <summary>
    /// Offers every value of T as a choice, keyed by the value and labelled with its name, and
    /// starts at defaultValue.
    /// </summary>
    public static IEnumAttribute<T> CreateEnumAttribute<T>(T defaultValue, Units units) where T : struct, IConvertible
    {
        return AttributeFactory.CreateEnumAttribute(
            AttributeAccessBehavior.AlwaysReadWrite,
            UpdateBehavior.Immediate,
            new HelpSource(),
            CreateEnumsPair<T>(),
            defaultValue);
    }

    /// <summary>
    /// T must be an enum whose members have distinct values: Enum.GetValues throws for a struct
    /// that is not an enum, and two names sharing one value would give duplicate keys that make
    /// ToDictionary throw.
    /// </summary>
    private static System.Collections.Generic.IDictionary<T, string> CreateEnumsPair<T>() where T : struct, IConvertible
    {
        return System.Enum.GetValues(typeof(T))
            .Cast<T>()
            .ToDictionary(x => x, x => x.ToString(null));
    }
}
