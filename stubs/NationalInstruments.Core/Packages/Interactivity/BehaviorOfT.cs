// Stand-in for System.Windows.Interactivity.Behavior<T> (Blend SDK package, not available here).

namespace System.Windows.Interactivity
{
    /// <summary>
    /// A behavior that is attached to an object of type <typeparamref name="T"/>.
    /// </summary>
    public abstract class Behavior<T> : Behavior
        where T : DependencyObject
    {
        /// <summary>
        /// The object the behavior is attached to, or null.
        /// </summary>
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
