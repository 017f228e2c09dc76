// Stand-in for the host framework's export attribute of instrument factories.
namespace NationalInstruments.InstrumentFramework.Plugins
{
    using System;
    using System.ComponentModel.Composition;
    using NationalInstruments.InstrumentFramework.RF.Plugins;

    /// <summary>
    /// Exports an <see cref="IInstrumentFactory"/> to the host together with the facts it shows about the instrument.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportInstrumentFactory : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public ExportInstrumentFactory(
            string unlocalizedInstrumentName,
            Type resourceType,
            string displayNameKey,
            string descriptionKey,
            string categoryKey,
            Type imageResourceType,
            string smallImagePath,
            string nineGridImagePath,
            bool visibleInPalette,
            bool isPreview,
            double relativeImportance,
            PanelPresentation panelPresentation = PanelPresentation.ConfigurableInteractive,
            ExpansionSupportType expansionSupport = ExpansionSupportType.DefaultExpansionSupport,
            bool supportsDataCapture = false,
            bool supportsSaveAndLoad = false)
            : base(typeof(IInstrumentFactory))
        {
            this.UnlocalizedInstrumentName = unlocalizedInstrumentName;
            this.ResourceType = resourceType;
            this.DisplayNameKey = displayNameKey;
            this.DescriptionKey = descriptionKey;
            this.CategoryKey = categoryKey;
            this.ImageResourceType = imageResourceType;
            this.SmallImagePath = smallImagePath;
            this.NineGridImagePath = nineGridImagePath;
            this.VisibleInPalette = visibleInPalette;
            this.IsPreview = isPreview;
            this.RelativeImportance = relativeImportance;
            this.PanelPresentation = panelPresentation;
            this.ExpansionSupport = expansionSupport;
            this.SupportsDataCapture = supportsDataCapture;
            this.SupportsSaveAndLoad = supportsSaveAndLoad;
        }

        /// <summary>
        /// Gets the unlocalized instrument name.
        /// </summary>
        public string UnlocalizedInstrumentName { get; }

        /// <summary>
        /// Gets the resource class that holds the display strings.
        /// </summary>
        public Type ResourceType { get; }

        /// <summary>
        /// Gets the resource key of the display name.
        /// </summary>
        public string DisplayNameKey { get; }

        /// <summary>
        /// Gets the resource key of the description.
        /// </summary>
        public string DescriptionKey { get; }

        /// <summary>
        /// Gets the resource key of the category.
        /// </summary>
        public string CategoryKey { get; }

        /// <summary>
        /// Gets the resource class that holds the images.
        /// </summary>
        public Type ImageResourceType { get; }

        /// <summary>
        /// Gets the path of the small image.
        /// </summary>
        public string SmallImagePath { get; }

        /// <summary>
        /// Gets the path of the nine-grid image.
        /// </summary>
        public string NineGridImagePath { get; }

        /// <summary>
        /// Gets a value indicating whether the instrument is shown in the palette.
        /// </summary>
        public bool VisibleInPalette { get; }

        /// <summary>
        /// Gets a value indicating whether the instrument is a preview.
        /// </summary>
        public bool IsPreview { get; }

        /// <summary>
        /// Gets the importance of the instrument relative to all others.
        /// </summary>
        public double RelativeImportance { get; }

        /// <summary>
        /// Gets how the panel is presented.
        /// </summary>
        public PanelPresentation PanelPresentation { get; }

        /// <summary>
        /// Gets how the panel may be expanded.
        /// </summary>
        public ExpansionSupportType ExpansionSupport { get; }

        /// <summary>
        /// Gets a value indicating whether the instrument supports data capture.
        /// </summary>
        public bool SupportsDataCapture { get; }

        /// <summary>
        /// Gets a value indicating whether the instrument supports saving and loading.
        /// </summary>
        public bool SupportsSaveAndLoad { get; }
    }
}
