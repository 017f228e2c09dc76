// Stand-in for the host framework's display options of view-model attributes.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Display options of a view-model attribute.
    /// </summary>
    [Flags]
    public enum ViewModelAttributeOptions
    {
        /// <summary>No option.</summary>
        None = 0,

        /// <summary>Values that are not valid are not shown.</summary>
        InvalidValuesInvisible = 1,

        /// <summary>The label header is not shown.</summary>
        InvisibleLabelHeader = 2,
    }
}
