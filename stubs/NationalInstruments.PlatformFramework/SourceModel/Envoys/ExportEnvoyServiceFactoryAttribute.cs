// Stand-in for the host's export of an envoy service factory.
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Exports a factory of envoy services under the contract "EnvoyServiceFactory"; the host picks a
    /// factory by the service type in the export's metadata and the model definition type it binds to.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportEnvoyServiceFactoryAttribute : ExportAttribute
    {
        /// <summary>
        /// Exports the class as the factory of services of type <paramref name="serviceType"/>.
        /// </summary>
        public ExportEnvoyServiceFactoryAttribute(Type serviceType)
            : base("EnvoyServiceFactory")
        {
            this.ServiceType = serviceType;
        }

        /// <summary>
        /// Gets the type of the services the factory creates.
        /// </summary>
        public Type ServiceType { get; }
    }
}
