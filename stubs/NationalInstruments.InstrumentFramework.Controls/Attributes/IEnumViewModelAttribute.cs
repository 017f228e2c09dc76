// Stand-in for the host framework's enum view-model attribute interface.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows an enum attribute.
    /// </summary>
    public interface IEnumViewModelAttribute : IViewModelAttribute
    {
        /// <summary>
        /// Gets the display text of the value.
        /// </summary>
        string CurrentValueAsString { get; }

        /// <summary>
        /// Gets the display information of the supported values.
        /// </summary>
        IEnumerable<IEnumValueInformation> SupportedValuesAndInformation { get; }
    }
}
