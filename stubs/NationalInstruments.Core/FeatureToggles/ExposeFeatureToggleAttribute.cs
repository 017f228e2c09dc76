// Stand-in for the host's declaration of a feature toggle on its provider class.
using System;
using System.ComponentModel.Composition;
using NationalInstruments.Core;

namespace NationalInstruments.FeatureToggles
{
    /// <summary>
    /// Declares a feature toggle: its category, description, name and whether it starts enabled. The name and
    /// readiness are part of the metadata of the class's export.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ExposeFeatureToggleAttribute : Attribute
    {
        /// <summary>
        /// Declares the toggle <paramref name="name"/>.
        /// </summary>
        /// <param name="category">The category the toggle is listed under.</param>
        /// <param name="description">What the toggle enables.</param>
        /// <param name="name">The toggle's name, the key of its stored value.</param>
        /// <param name="codeReadiness">How ready the feature is; <see cref="CodeReadiness.EnabledByDefault"/> makes the toggle start enabled.</param>
        /// <param name="tags">Further words the toggle is listed with.</param>
        public ExposeFeatureToggleAttribute(string category, string description, string name, CodeReadiness codeReadiness = default, string[] tags = null)
        {
            this.Name = name;
            this.CodeReadiness = codeReadiness;
        }

        /// <summary>
        /// The toggle's name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// How ready the feature is.
        /// </summary>
        public CodeReadiness CodeReadiness { get; }
    }
}
