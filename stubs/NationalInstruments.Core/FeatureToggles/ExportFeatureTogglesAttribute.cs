// Stand-in for the host's export marker of a feature toggle provider class.
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.FeatureToggles
{
    /// <summary>
    /// Exports a class under the contract "FeatureToggles"; its <see cref="ExposeFeatureToggleAttribute"/>
    /// declarations are the export's metadata, which the host lists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportFeatureTogglesAttribute : ExportAttribute
    {
        /// <summary>
        /// Exports the class.
        /// </summary>
        public ExportFeatureTogglesAttribute()
            : base("FeatureToggles")
        {
        }
    }
}
