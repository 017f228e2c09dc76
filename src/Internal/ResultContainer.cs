/*
 * Selects one of several measurement results through a string identifier held in a synchronized
 * attribute, together with an array of selected indices. It resolves that identifier to its result
 * and measurement through the mapping passed in.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class ResultContainer : IResultContainer
    {
        private readonly IDictionary<string, (IResult result, IMeasurement measurement)>
            _identifierAndMeasResultMapping;

        public ResultContainer(IDictionary<string, (IResult result, IMeasurement measurement)>
            identifierAndMeasResultMapping)
        {
            _identifierAndMeasResultMapping = identifierAndMeasResultMapping;
            // Both attributes start empty, so a new container is invalid until an identifier is
            // written.
            ResultIdentifier = new StringAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Commit,
                new HelpSource(), string.Empty, true);
            SelectedIndicesArrayAttribute = new ArrayAttribute<int>(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.Commit, new HelpSource(), new int[0], true);
        }

        public IStringAttribute ResultIdentifier { get; }

        public bool IsValid => ResultIdentifier.CurrentValue != string.Empty;

        public IArrayAttribute<int> SelectedIndicesArrayAttribute { get; }

        public IResult GetResult()
        {
            // An empty identifier returns null; a non-empty one must be a key of the mapping.
            return IsValid ? _identifierAndMeasResultMapping[ResultIdentifier.CurrentValue].result : null;
        }

        public IMeasurement GetMeasurement()
        {
            return IsValid ? _identifierAndMeasResultMapping[ResultIdentifier.CurrentValue].measurement : null;
        }

        /// <summary>
        /// Exposes both attributes for synchronization, and neither is reported as causing a layout
        /// change.
        /// </summary>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new List<IAttribute>
            {
                ResultIdentifier,
                SelectedIndicesArrayAttribute,
            };
        }

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            return Enumerable.Empty<IAttribute>();
        }
    }
}
