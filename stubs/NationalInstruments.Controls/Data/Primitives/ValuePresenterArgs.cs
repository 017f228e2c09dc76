// Stand-in for the host controls' context handed to value presenters and formatters.
using System.Globalization;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// The culture and the control a value is presented for.
    /// </summary>
    public class ValuePresenterArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public ValuePresenterArgs(CultureInfo culture, object context)
        {
            this.Culture = culture;
            this.Context = context;
        }

        /// <summary>
        /// Gets the culture to format and parse with.
        /// </summary>
        public CultureInfo Culture { get; }

        /// <summary>
        /// Gets the control the value is presented for, or null.
        /// </summary>
        public object Context { get; }
    }
}
