// Stand-in for the host framework's update action, the unit of work the instrument applies.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// A piece of work that changes the model or the hardware.
    /// </summary>
    public interface IUpdateAction
    {
        /// <summary>
        /// Gets when and how the update is applied.
        /// </summary>
        UpdateBehavior UpdateBehavior { get; }

        /// <summary>
        /// Runs the update and then its completion.
        /// </summary>
        void Execute();
    }
}
