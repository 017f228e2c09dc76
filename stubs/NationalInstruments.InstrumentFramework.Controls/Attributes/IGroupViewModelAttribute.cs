// Stand-in for the host framework's group view-model attribute interface.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// A view-model attribute that groups other view-model attributes.
    /// </summary>
    public interface IGroupViewModelAttribute : IViewModelAttribute
    {
        /// <summary>
        /// Gets or sets the grouped attributes.
        /// </summary>
        IEnumerable<IViewModelAttribute> Children { get; set; }
    }
}
