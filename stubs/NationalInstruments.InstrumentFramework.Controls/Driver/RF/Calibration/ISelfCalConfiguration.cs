// Stand-in for the host's self-calibration configuration of a channel.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>
    /// The self-calibration configuration of a channel.
    /// </summary>
    public interface ISelfCalConfiguration
    {
        /// <summary>
        /// Returns the configuration's attributes that the host keeps in step.
        /// </summary>
        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        /// <summary>
        /// Applies the configuration to the driver for device <paramref name="source"/>.
        /// </summary>
        /// <param name="selfCalOperations">The driver's self-calibration operations.</param>
        /// <param name="source">The device source of the channel.</param>
        /// <param name="changedAttributes">The attributes changed by the update being applied.</param>
        void Configure(ISelfCalOperations selfCalOperations, string source, IReadOnlyCollection<IAttribute> changedAttributes);

        /// <summary>
        /// Returns a copy of the configuration.
        /// </summary>
        ISelfCalConfiguration Duplicate();
    }
}
