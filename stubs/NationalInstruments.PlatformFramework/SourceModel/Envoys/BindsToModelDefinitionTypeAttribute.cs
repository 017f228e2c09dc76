// Stand-in for the host's binding of an envoy service factory to a model definition type.
using System;

namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Binds an envoy service factory to the documents of one model definition type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BindsToModelDefinitionTypeAttribute : Attribute
    {
        /// <summary>
        /// Binds the class to the model definition type named <paramref name="modelDefinitionType"/>.
        /// </summary>
        public BindsToModelDefinitionTypeAttribute(string modelDefinitionType)
        {
        }
    }
}
