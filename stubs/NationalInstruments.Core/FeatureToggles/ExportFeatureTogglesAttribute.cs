// Stand-in for the host's export marker of a feature toggle provider class.
using System;

namespace NationalInstruments.FeatureToggles
{
    /// <summary>
    /// Marks a class whose <see cref="ExposeFeatureToggleAttribute"/> declarations the host lists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportFeatureTogglesAttribute : Attribute
    {
    }
}
