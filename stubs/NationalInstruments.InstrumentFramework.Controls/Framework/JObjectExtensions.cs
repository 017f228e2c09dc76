// Stand-in for the host framework's helpers on JSON configuration objects.
namespace NationalInstruments.InstrumentFramework
{
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Helpers on the JSON objects configurations are saved in.
    /// </summary>
    public static class JObjectExtensions
    {
        /// <summary>
        /// True when the object has a property with the name.
        /// </summary>
        public static bool IsPropertyPresent(this JObject jsonObject, string propertyName)
        {
            return jsonObject.Property(propertyName) != null;
        }
    }
}
