// Stand-in for the host framework's observer of attribute changes.
namespace NationalInstruments.InstrumentFramework
{
    using System.Collections.Generic;

    /// <summary>
    /// Told which attributes of an instrument changed.
    /// </summary>
    public interface IInstrumentAttributeObserver
    {
        /// <summary>
        /// Called after an update changed attributes.
        /// </summary>
        void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes);
    }
}
