namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A class that contains items used to create the view model attributes.
    /// </summary>
    public class AttributeCreationInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeCreationInfo"/> class.
        /// </summary>
        /// <param name="pinMapService">A service for getting information about pins and signals.</param>
        public AttributeCreationInfo(IPinMapService pinMapService)
        {
            // Not checked for null. Callers that use PinMapService must handle a null value.
            PinMapService = pinMapService;
        }

        /// <summary>
        /// Gets a service for getting information about pins and signals.
        /// </summary>
        public IPinMapService PinMapService { get; }
    }
}
