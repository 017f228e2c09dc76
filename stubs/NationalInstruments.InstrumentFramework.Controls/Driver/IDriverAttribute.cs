// Stand-in for the host's driver attribute: an attribute that maps to a setting of the driver session.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that the driver layer creates for a setting of its session; it is written to and read
    /// from the driver.
    /// </summary>
    public interface IDriverAttribute : IAttribute
    {
        /// <summary>
        /// The name of the group the attribute belongs to.
        /// </summary>
        string Grouping { get; }

        /// <summary>
        /// The attribute's value; its static type depends on the setting, so it is bound at run time.
        /// </summary>
        dynamic CurrentValue { get; }

        /// <summary>
        /// Writes the attribute's value to the driver.
        /// </summary>
        void Configure(IDriverOperations driverOperations);

        /// <summary>
        /// Reads the attribute's value from the driver.
        /// </summary>
        void Query(IDriverOperations driverOperations);

        /// <summary>
        /// Reads the attribute's value from the part of the session that <paramref name="selector"/> names;
        /// null reads it from the active part.
        /// </summary>
        void Query(IDriverOperations driverOperations, string selector);
    }
}
