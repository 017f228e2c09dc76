/*
 * Wraps a GeneralValueFormatter built from a numeric format string and adjusts every visual it
 * produces. Any FrameworkElement gets a minimum width of 35, and a TextBlock is also
 * right-aligned. CreateInstanceCore passes the same format on, so Freezable copies format values
 * the same way.
 */
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal;

internal sealed class MinimumWidthValuePresenter : ValuePresenter
{
    private const int MinimumWidth = 35;

    private readonly ValuePresenter _corePresenter;

    private readonly string _format;

    public MinimumWidthValuePresenter(string format)
    {
        _format = format;
        _corePresenter = new GeneralValueFormatter(format);
    }

    /// <summary>
    /// Creates a presenter that uses the "G5" format.
    /// </summary>
    private MinimumWidthValuePresenter()
        : this("G5")
    {
    }

    protected override UIElement VisualizeCore<TData>(TData value, ValuePresenterArgs args, UIElement existingVisual)
    {
        // The inner presenter receives existingVisual and decides whether to reuse it. The width
        // and alignment are reapplied on every call either way.
        UIElement visual = _corePresenter.Visualize<TData>(value, args, existingVisual);

        if (visual is FrameworkElement frameworkElement)
        {
            frameworkElement.MinWidth = MinimumWidth;
        }

        if (visual is TextBlock textBlock)
        {
            textBlock.TextAlignment = TextAlignment.Right;
        }

        return visual;
    }

    protected override Freezable CreateInstanceCore()
    {
        return new MinimumWidthValuePresenter(_format);
    }
}
