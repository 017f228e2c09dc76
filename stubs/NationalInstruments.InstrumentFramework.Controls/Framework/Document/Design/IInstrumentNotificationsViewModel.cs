// Stand-in for the host framework's notifications view model contract.
namespace NationalInstruments.InstrumentFramework.Document.Design
{
    /// <summary>
    /// View model of an instrument's notification details.
    /// </summary>
    public interface IInstrumentNotificationsViewModel
    {
        /// <summary>
        /// Removes every notification.
        /// </summary>
        void ClearAll();

        /// <summary>
        /// Sets the description shown when no notification is present.
        /// </summary>
        void UpdateDefaultDescription(string defaultDescription);
    }
}
