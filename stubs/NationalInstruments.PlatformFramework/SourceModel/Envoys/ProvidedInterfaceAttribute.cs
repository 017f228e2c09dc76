// Stand-in for the host's declaration of a further interface an envoy service provides.
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Declares that the services an envoy service factory creates also provide another interface; the
    /// interfaces are part of the factory's export metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ProvidedInterfaceAttribute : Attribute
    {
        /// <summary>
        /// Declares that the services also provide <paramref name="interfaceType"/>.
        /// </summary>
        public ProvidedInterfaceAttribute(Type interfaceType)
        {
            this.InterfaceType = interfaceType;
        }

        /// <summary>
        /// Gets the further interface the services provide.
        /// </summary>
        public Type InterfaceType { get; }
    }
}
