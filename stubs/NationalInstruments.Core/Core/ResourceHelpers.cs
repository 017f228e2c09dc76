// Stand-in for the host's resource URI helper.
using System;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Builds URIs of resources compiled into an assembly.
    /// </summary>
    public static class ResourceHelpers
    {
        /// <summary>
        /// Returns the URI of resource <paramref name="path"/> in the assembly that defines <paramref name="type"/>,
        /// in the relative "/Assembly;component/path" form that WPF resource lookups take.
        /// </summary>
        public static Uri MakeResourceUri(Type type, string path)
        {
            return new Uri("/" + type.Assembly.GetName().Name + ";component/" + path.TrimStart('/'), UriKind.Relative);
        }
    }
}
