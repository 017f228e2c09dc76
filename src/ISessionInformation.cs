using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Interface to get information from the session.
    /// </summary>
    public interface ISessionInformation
    {
        /// <summary>
        /// Gets the Signal Configuration Type.
        /// </summary>
        SignalConfigurationType ActiveSignalConfigurationType { get; }

        /// <summary>
        /// Gets the active signal mode.
        /// </summary>
        string ActiveSignalModeName { get; }

        /// <summary>
        /// Gets the list of loaded mode names.
        /// </summary>
        IEnumerable<string> LoadedModeNames { get; }

        /// <summary>
        /// Gets whether session is having signal configuration.
        /// </summary>
        bool SignalExists { get; }

        /// <summary>
        /// Gets whether session is having list configuration.
        /// </summary>
        bool ListExists { get; }
    }
}
