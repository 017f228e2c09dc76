// Stand-in for the host's code readiness level of a feature toggle or document type.
namespace NationalInstruments.Core
{
    /// <summary>
    /// How ready a feature is. The default value (0) means the feature starts disabled.
    /// </summary>
    public enum CodeReadiness
    {
        /// <summary>
        /// The feature starts enabled.
        /// </summary>
        EnabledByDefault = 1
    }
}
