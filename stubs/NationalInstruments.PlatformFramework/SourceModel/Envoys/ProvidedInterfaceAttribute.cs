// Stand-in for the host's declaration of a further interface an envoy service provides.
using System;

namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Declares that the services an envoy service factory creates also provide another interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ProvidedInterfaceAttribute : Attribute
    {
        /// <summary>
        /// Declares that the services also provide <paramref name="interfaceType"/>.
        /// </summary>
        public ProvidedInterfaceAttribute(Type interfaceType)
        {
        }
    }
}
