// Stand-in for System.Windows.Interactivity.Interaction (Blend SDK package, not available here).

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Gives access to the behaviors attached to an object.
    /// </summary>
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        /// <summary>
        /// Returns the behaviors of <paramref name="dependencyObject"/>, creating the collection on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject dependencyObject)
        {
            var behaviors = (BehaviorCollection)dependencyObject.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(dependencyObject);
                dependencyObject.SetValue(BehaviorsProperty, behaviors);
            }

            return behaviors;
        }
    }
}
