// Stand-in for the host's binding of an envoy service factory to a model definition type.
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.SourceModel.Envoys
{
    /// <summary>
    /// Binds an envoy service factory to the documents of one model definition type; the name is part of
    /// the factory's export metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BindsToModelDefinitionTypeAttribute : Attribute
    {
        /// <summary>
        /// Binds the class to the model definition type named <paramref name="modelDefinitionType"/>.
        /// </summary>
        public BindsToModelDefinitionTypeAttribute(string modelDefinitionType)
        {
            this.ModelDefinitionType = modelDefinitionType;
        }

        /// <summary>
        /// Gets the name of the model definition type the factory serves.
        /// </summary>
        public string ModelDefinitionType { get; }
    }
}
