// Stand-in for the host framework's validation result.
namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Outcome of a validation: success, or a failure with its message.
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        /// Initializes a failed result with its message.
        /// </summary>
        public ValidationResult(string errorMessage)
        {
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets the successful result.
        /// </summary>
        public static ValidationResult Success { get; } = new ValidationResult(null);

        /// <summary>
        /// Gets the failure message; null on success.
        /// </summary>
        public string ErrorMessage { get; }
    }
}
