/*
 * Read-only record pairing a repeated attribute group with a group name. Both are set once in the
 * constructor, without null checks, and exposed through the interface.
 */
#nullable disable annotations

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class CopiedRepeatedAttributeGroupInfo : IRepeatedAttributeGroupInfo
    {
        public CopiedRepeatedAttributeGroupInfo(
            IRepeatedAttributeGroup copiedGroup,
            string groupName)
        {
            CopiedGroup = copiedGroup;
            GroupName = groupName;
        }

        public IRepeatedAttributeGroup CopiedGroup { get; }

        public string GroupName { get; }
    }
}
