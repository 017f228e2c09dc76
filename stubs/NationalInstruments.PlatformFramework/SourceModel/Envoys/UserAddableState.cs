// Stand-in for the host's setting of whether users may add a document type.
namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Whether users can add a document of a type. The default value (0) is the host's default.
    /// </summary>
    public enum UserAddableState
    {
        /// <summary>
        /// The document type is shown to users.
        /// </summary>
        Visible = 1
    }
}
