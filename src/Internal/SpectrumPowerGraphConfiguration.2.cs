using System.Linq;
using NationalInstruments.Core;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Spectrum power graph configuration
    /// </summary>
    internal class SpectrumPowerGraphConfiguration : BasePowerGraphConfiguration, ISpectrumPowerGraphConfiguration
    {
        /// <summary>
        /// Constructor for spectrum power graph configuration
        /// </summary>
        /// <param name="defaultRange">Default range</param>
        /// <param name="referenceLevelResultAttribute">Attribute for getting reference level</param>
        /// <param name="axisType">Frequency axis type</param>
        /// <param name="unit">Unit power.</param>
        public SpectrumPowerGraphConfiguration(double defaultRange, IDoubleAttribute referenceLevelResultAttribute, FrequencyAxisTypeEnum axisType, Units unit) : base(defaultRange, referenceLevelResultAttribute, unit)
        {
            XAxisTypeAttribute = GraphConfigurationAttributeFactory.CreateEnumAttribute(axisType, unit);
        }

        /// <summary>
        /// X axis type attribute
        /// </summary>
        public IEnumAttribute<FrequencyAxisTypeEnum> XAxisTypeAttribute { get; private set; }

        /// <summary>
        /// Collects available attributes
        /// </summary>
        /// <returns>All attributes</returns>
        public override System.Collections.Generic.IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // Union removes duplicates, so the axis type attribute appears once even if the base
            // already listed it.
            return base.CollectSynchronizedAttributes().Union(XAxisTypeAttribute.ToEnumerable());
        }

        /// <summary>
        /// Resets attribute values to their defaults.
        /// </summary>
        public override void ResetValuesToDefault()
        {
            // The base attributes are reset first, then the axis type added by this class.
            base.ResetValuesToDefault();
            XAxisTypeAttribute.ResetValueToDefault();
        }

        /// <inheritdoc/>
        public override void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            // The cast requires a ConfigurationLexicon; any other IConfigurationLexicon throws
            // here.
            var l = (ConfigurationLexicon)lexicon;

            base.ExchangeConfiguration(lexicon, container, export);
            lexicon.ExchangeConfiguration(container, l.FrequencyAxisType, XAxisTypeAttribute, export);
        }
    }
}
