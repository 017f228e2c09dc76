// Stand-in for the host controls' value formatter: formats values to text and parses text back.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// A value presenter that shows a value as text.
    /// </summary>
    public abstract class ValueFormatter : ValuePresenter
    {
        /// <summary>
        /// Formats a value to text.
        /// </summary>
        public string Format<TData>(TData value, ValuePresenterArgs args)
        {
            return this.FormatCore(value, args);
        }

        /// <summary>
        /// Parses text to a value; throws when the text is not a value of the type.
        /// </summary>
        public virtual TData Parse<TData>(string value, ValuePresenterArgs args)
        {
            return (TData)Convert.ChangeType(value, typeof(TData), args?.Culture ?? CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Parses text to a value and tells whether it could.
        /// </summary>
        public virtual bool TryParse<TData>(string value, ValuePresenterArgs args, out TData parsedValue)
        {
            try
            {
                parsedValue = this.Parse<TData>(value, args);
                return true;
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException || exception is ArgumentException)
            {
                parsedValue = default;
                return false;
            }
        }

        /// <summary>
        /// Formats a value to text.
        /// </summary>
        protected abstract string FormatCore<TData>(TData value, ValuePresenterArgs args);

        /// <summary>
        /// Shows the formatted value in a text block.
        /// </summary>
        protected override UIElement VisualizeCore<TData>(TData value, ValuePresenterArgs args, UIElement existingVisual)
        {
            var textBlock = existingVisual as TextBlock ?? new TextBlock();
            textBlock.Text = this.Format(value, args);
            return textBlock;
        }
    }
}
