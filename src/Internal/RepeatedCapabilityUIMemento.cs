/*
 * Holds a repeated-capability control as the state that TierTwoMementoManager stores under a
 * unique identifier.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class RepeatedCapabilityUIMemento : ITierTwoMemento<RepeatedCapabilityUI>
    {
        public RepeatedCapabilityUIMemento(RepeatedCapabilityUI repeatedCapabilityUi)
        {
            State = repeatedCapabilityUi;
        }

        public RepeatedCapabilityUI State { get; }
    }
}
