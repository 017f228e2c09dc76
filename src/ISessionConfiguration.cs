using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Base interface for session configuration attributes.
    /// </summary>
    public interface ISessionConfiguration
    {
        /// <summary>
        /// Returns the signal configuration type.
        /// </summary>
        SignalConfigurationType ActiveSignalConfigurationType { get; }

        /// <summary>
        /// Returns the active signal mode name.
        /// </summary>
        string ActiveSignalModeName { get; }

        /// <summary>
        /// Returns the list of loaded mode names.
        /// </summary>
        IEnumerable<string> LoadedModeNames { get; }

        /// <summary>
        /// Returns whether the signal exists or not.
        /// </summary>
        bool SignalExists { get; }

        /// <summary>
        /// Returns whether the list exists or not.
        /// </summary>
        bool ListExists { get; }
    }
}
