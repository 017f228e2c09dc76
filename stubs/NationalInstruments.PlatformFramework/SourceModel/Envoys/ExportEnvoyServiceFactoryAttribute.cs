// Stand-in for the host's export of an envoy service factory.
using System;

namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Exports a factory of envoy services.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportEnvoyServiceFactoryAttribute : Attribute
    {
        /// <summary>
        /// Exports the class as the factory of services of type <paramref name="serviceType"/>.
        /// </summary>
        public ExportEnvoyServiceFactoryAttribute(Type serviceType)
        {
        }
    }
}
