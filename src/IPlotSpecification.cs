using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Defines state and behavior for a plot.
    /// </summary>
    public interface IPlotSpecification
    {
        /// <summary>
        /// Throws if much of the plot is invalid.
        /// Indicates true when the plot can be displayed.
        /// </summary>
        bool Viewable { get; }

        /// <summary>
        /// The data attribute the plot represents.
        /// Should only be valid if viewable, otherwise it throws.
        /// </summary>
        IDriverAttribute DataAttribute { get; }

        /// <summary>
        /// The visiblity attribute controlling whether the plot is visible or not.
        /// </summary>
        IBooleanAttribute VisibilityAttribute { get; }

        /// <summary>
        /// Label for the plot.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Sees if any relevant attributes are dirty and checks those.
        /// </summary>
        /// <param name="attribute">Attribute to check against.</param>
        /// <param name="deviceCapabilities">DeviceCapabilities to check against.</param>
        void CheckState(IEnumerable<IDriverAttribute> attribute, IDeviceCapabilities deviceCapabilities);

        /// <summary>
        /// Updates the UI.
        /// </summary>
        /// <param name="driverOperations">Used to query the driver.</param>
        void Query(IDriverOperations driverOperations);
        
        /// <summary>
        /// Returns an ordered sequence of the attributes the fetched traces are synchronized against.
        /// </summary>
        /// <returns>The attributes the fetched traces are synchronized against.</returns>
        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        /// <summary>
        /// Returns a read-only collection of all driver attributes driven on the instrument to be included in screenshot and instrument preset captures.
        /// </summary>
        /// <returns>The driver attributes relevant to the instrument's state.</returns>
        IReadOnlyCollection<IDriverAttribute> GetDriverAttributes();
    }
}
