// Stand-in for the host controls' value presenter: turns a value into a visual.
using System.Windows;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// Turns values into visuals; it is a Freezable so that it can be shared by controls.
    /// </summary>
    public abstract class ValuePresenter : Freezable
    {
        /// <summary>
        /// Returns the visual of a value, reusing the existing visual where it can.
        /// </summary>
        public UIElement Visualize<TData>(TData value, ValuePresenterArgs args, UIElement existingVisual)
        {
            return this.VisualizeCore(value, args, existingVisual);
        }

        /// <summary>
        /// Creates or updates the visual of a value.
        /// </summary>
        protected abstract UIElement VisualizeCore<TData>(TData value, ValuePresenterArgs args, UIElement existingVisual);
    }
}
