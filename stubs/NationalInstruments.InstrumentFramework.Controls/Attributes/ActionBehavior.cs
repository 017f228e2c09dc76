// Stand-in for the host framework's behavior of an action attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// What the instrument does around running an action attribute.
    /// </summary>
    public enum ActionBehavior
    {
        /// <summary>Runs at once.</summary>
        ExecuteImmediately,

        /// <summary>Runs, then resumes acquisition.</summary>
        ExecuteThenResume,

        /// <summary>Runs, then acquires once.</summary>
        ExecuteThenRunOnce,

        /// <summary>Updates, then stops.</summary>
        UpdateThenStop,
    }
}
