/*
 * Converts a double array into a WPF Thickness and a Thickness back into a four-element array.
 * ProvideValue returns the converter itself, so it can be written inline in XAML as a markup
 * extension without declaring a resource.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
internal sealed class DoubleArrayToMarginConverter : MarkupExtension, IValueConverter
{
    #region IValueConverter Members

    public object
        Convert(object   values,
        Type     targetType,
        object   parameter,
        CultureInfo culture)
    {
        // Input that is not a double array yields null. An array must hold at least four values,
        // read as Left, Top, Right, Bottom: {1, 2, 3, 4} gives Left 1, Top 2, Right 3, Bottom 4,
        // and any values past the fourth are ignored.
        if (values is double[] doubles == false)
            return null;

        return new Thickness(doubles[0],
                             doubles[1],
                             doubles[2],
                             doubles[3]);
    }

    public object
        ConvertBack(object   value,
        Type     targetType,
        object   parameter,
        CultureInfo culture)
    {
        var margin = (Thickness) value;

        return new [] { margin.Left, margin.Top, margin.Right, margin.Bottom };
    }

    #endregion IValueConverter Members

    #region MarkupExtension Members

    public override object
        ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }

    #endregion MarkupExtension Members
}
} //end namespace
