namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// The run mode information the host asks after each poll. The answer is read from the
    /// strategy on every call, so it follows strategy and run mode changes made after creation.
    /// </summary>
    internal sealed class RunModeInformation : IRunModeInformation
    {
        private readonly IRunModeInformationStrategy _runModeInformationStrategy;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunModeInformation"/> class.
        /// </summary>
        /// <param name="runModeInformationStrategy">The strategy that decides whether to stop.</param>
        public RunModeInformation(IRunModeInformationStrategy runModeInformationStrategy)
        {
            _runModeInformationStrategy = runModeInformationStrategy;
        }

        /// <summary>
        /// Gets a value indicating whether the instrument should stop after the current poll.
        /// </summary>
        public bool ShouldStop => _runModeInformationStrategy.ShouldStop;
    }
}
