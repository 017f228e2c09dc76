// Stand-in for the host framework's file path attribute.
namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// A string attribute that holds a file path and what is known about the file.
    /// </summary>
    public class FilePathAttribute : StringAttribute, IFilePathAttribute
    {
        /// <summary>
        /// Creates a file path attribute.
        /// </summary>
        public FilePathAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, string value)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
        }

        /// <inheritdoc/>
        public bool IsContentValid { get; private set; }

        /// <inheritdoc/>
        public void UpdateFilePathInformationAttribute(bool fileExists, bool contentValid)
        {
            this.IsContentValid = contentValid;
            this.MarkDirty();
        }

        /// <summary>
        /// Copies the value of another file path attribute and what is known about its file.
        /// </summary>
        protected override void DeepCopyAttribute(Attribute<string> other)
        {
            this.IsContentValid = ((FilePathAttribute)other).IsContentValid;
            base.DeepCopyAttribute(other);
        }
    }
}
