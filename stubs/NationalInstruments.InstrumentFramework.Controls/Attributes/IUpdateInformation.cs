// Stand-in for the host framework's information about one hardware update.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Tells what an update changed.
    /// </summary>
    public interface IUpdateInformation
    {
        /// <summary>
        /// Gets the driver attributes that changed.
        /// </summary>
        IReadOnlyCollection<IAttribute> ChangedDriverAttributes { get; }
    }
}
