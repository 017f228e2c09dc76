// Stand-in for the host's self-calibration configuration of a channel.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// The self-calibration configuration of a channel. It has no settings of its own here, so there is
    /// nothing to keep in step and nothing to send to the driver.
    /// </summary>
    public sealed class SelfCalConfiguration : ISelfCalConfiguration
    {
        private readonly object _selfCalCapabilities;

        /// <summary>
        /// Creates the configuration for a device with the given self-calibration capabilities.
        /// </summary>
        public SelfCalConfiguration(object selfCalCapabilities)
        {
            this._selfCalCapabilities = selfCalCapabilities;
        }

        /// <inheritdoc/>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return Enumerable.Empty<IAttribute>();
        }

        /// <inheritdoc/>
        public void Configure(ISelfCalOperations selfCalOperations, string source, IReadOnlyCollection<IAttribute> changedAttributes)
        {
        }

        /// <inheritdoc/>
        public ISelfCalConfiguration Duplicate()
        {
            return new SelfCalConfiguration(this._selfCalCapabilities);
        }
    }
}
