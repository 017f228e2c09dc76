// Stand-in for the host framework's update information object.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;

    /// <summary>
    /// The changes of one hardware update.
    /// </summary>
    public sealed class UpdateInformation : IUpdateInformation
    {
        /// <summary>
        /// Initializes a new instance with the changed driver attributes.
        /// </summary>
        public UpdateInformation(IReadOnlyCollection<IAttribute> changedDriverAttributes)
        {
            this.ChangedDriverAttributes = changedDriverAttributes;
        }

        /// <inheritdoc />
        public IReadOnlyCollection<IAttribute> ChangedDriverAttributes { get; }
    }
}
