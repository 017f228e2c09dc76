// Stand-in for System.Windows.Interactivity.Behavior (Blend SDK package, not available here).

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Adds behavior to the object it is attached to.
    /// </summary>
    public abstract class Behavior : DependencyObject
    {
        /// <summary>
        /// The object the behavior is attached to, or null.
        /// </summary>
        protected DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches the behavior to <paramref name="dependencyObject"/> and calls <see cref="OnAttached"/>.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            this.AssociatedObject = dependencyObject;
            this.OnAttached();
        }

        /// <summary>
        /// Calls <see cref="OnDetaching"/> and detaches the behavior.
        /// </summary>
        public void Detach()
        {
            this.OnDetaching();
            this.AssociatedObject = null;
        }

        /// <summary>
        /// Called after the behavior is attached.
        /// </summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>
        /// Called before the behavior is detached.
        /// </summary>
        protected virtual void OnDetaching()
        {
        }
    }
}
