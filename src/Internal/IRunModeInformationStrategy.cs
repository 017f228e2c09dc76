namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Answers, from the current debug mode strategy and run mode, whether a running instrument
    /// should stop after the current poll.
    /// </summary>
    internal interface IRunModeInformationStrategy
    {
        /// <summary>
        /// Gets a value indicating whether the instrument should stop.
        /// </summary>
        bool ShouldStop { get; }
    }
}
