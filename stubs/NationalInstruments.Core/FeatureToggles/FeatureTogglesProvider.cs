// Stand-in for the host's base class of a feature toggle provider.
using System.Linq;
using System.Reflection;
using NationalInstruments.Core;

namespace NationalInstruments.FeatureToggles
{
    /// <summary>
    /// Base class of a class that declares feature toggles with <see cref="ExposeFeatureToggleAttribute"/>.
    /// </summary>
    /// <typeparam name="T">The derived class that carries the declarations.</typeparam>
    public abstract class FeatureTogglesProvider<T>
    {
        /// <summary>
        /// Creates the value cache of toggle <paramref name="name"/>. Its default comes from the toggle's
        /// declaration on <typeparamref name="T"/>; a toggle without a declaration starts disabled.
        /// </summary>
        protected static FeatureToggleValueCache CreateFeatureToggleValueCache(string name)
        {
            var declaration = typeof(T).GetCustomAttributes<ExposeFeatureToggleAttribute>()
                .FirstOrDefault(attribute => attribute.Name == name);
            return new FeatureToggleValueCache(name, declaration?.CodeReadiness == CodeReadiness.EnabledByDefault);
        }
    }
}
