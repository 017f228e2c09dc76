/*
 * Layout settings exposed as an attribute source, with an auto-layout flag and a factory for its
 * view model attribute.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface ILayoutSettings : IAttributeSource
    {
        bool AutoLayoutEnabled { get; }

        IBooleanViewModelAttribute CreateAutoLayoutEnabledViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy);
    }
}
