// Stand-in for the host control library's binding helper.
using System.Windows;
using System.Windows.Data;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// Helpers for creating bindings in code.
    /// </summary>
    public static class BindingUtility
    {
        /// <summary>
        /// Binds a property of the target to a path on the target's data context.
        /// </summary>
        public static void SetBinding(DependencyObject target, DependencyProperty property, string path, BindingMode mode)
        {
            BindingOperations.SetBinding(target, property, new Binding(path) { Mode = mode });
        }
    }
}
