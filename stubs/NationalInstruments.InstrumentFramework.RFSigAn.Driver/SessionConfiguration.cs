// Stand-in for the driver layer's description of a session's configuration.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// The active mode of a session, which holds a signal configuration, and its loaded modes.
    /// </summary>
    public sealed class SessionConfiguration : ISessionConfiguration
    {
        /// <summary>
        /// Describes a session whose active mode is <paramref name="activeModeName"/>; null when no mode is active.
        /// </summary>
        public SessionConfiguration(string activeModeName, IEnumerable<string> loadedModeNames)
        {
            this.ActiveSignalModeName = activeModeName;
            this.LoadedModeNames = loadedModeNames;
        }

        /// <summary>
        /// Gets Signal while a mode is active, else None; the stand-in session holds no lists.
        /// </summary>
        public SignalConfigurationType ActiveSignalConfigurationType => this.SignalExists ? SignalConfigurationType.Signal : SignalConfigurationType.None;

        /// <inheritdoc />
        public string ActiveSignalModeName { get; }

        /// <inheritdoc />
        public IEnumerable<string> LoadedModeNames { get; }

        /// <inheritdoc />
        public bool SignalExists => this.ActiveSignalModeName != null;

        /// <summary>
        /// Gets false: the stand-in session holds no lists.
        /// </summary>
        public bool ListExists => false;
    }
}
