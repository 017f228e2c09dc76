// Stand-in for the host framework's boolean attribute interface.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds a boolean.
    /// </summary>
    public interface IBooleanAttribute : IAttribute, IBooleanViewModelAttributeFactory
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        bool CurrentValue { get; set; }

        /// <summary>
        /// Changes when and how a change is applied.
        /// </summary>
        void ModifyUpdateBehavior(UpdateBehavior updateBehavior);
    }
}
