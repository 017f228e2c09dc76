// Stand-in for the host's scheduler of background activities.
using System;
using System.Threading.Tasks;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Runs named activities in the background.
    /// </summary>
    public interface IScheduledActivityManager
    {
        /// <summary>
        /// Runs <paramref name="activity"/> in the background; the task ends when the activity does.
        /// </summary>
        /// <param name="name">The activity's name.</param>
        /// <param name="activity">The work to run.</param>
        Task RunBackgroundActivityAsync(string name, Action activity);
    }
}
