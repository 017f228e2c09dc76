/*
 * Pairs a copied repeated attribute group with its group name.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IRepeatedAttributeGroupInfo
    {
        IRepeatedAttributeGroup CopiedGroup { get; }

        string GroupName { get; }
    }
}
