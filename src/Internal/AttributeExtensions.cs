/*
 * Decides whether an attribute is shown. RF-specific attributes use their Viewable flag and others
 * fall back to Available. A view model attribute is viewable only if it has a first model
 * attribute that is viewable.
 */
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal static class AttributeExtensions
    {
        public static bool IsViewable(this NationalInstruments.InstrumentFramework.IAttribute attribute)
        {
            if (attribute is IAttribute rfAttribute)
            {
                return rfAttribute.Viewable;
            }

            return attribute.Available;
        }

        public static bool IsViewable(this IViewModelAttribute attribute)
        {
            var firstAttribute = attribute.GetModelAttributes().FirstOrDefault();
            return firstAttribute != null && firstAttribute.IsViewable();
        }
    }
}
