// Stand-in for the host framework's cast helper for objects.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Casts objects in a call chain.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Returns the object as the given type; throws InvalidCastException when it is not one.
        /// </summary>
        public static T To<T>(this object value)
        {
            return (T)value;
        }
    }
}
