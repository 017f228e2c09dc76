// Stand-in for the host framework's delegate that creates a list of view-model attributes.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Creates view-model attributes when a panel is shown.
    /// </summary>
    public delegate IEnumerable<IViewModelAttribute> ViewModelAttributeListCreatorDelegate();
}
