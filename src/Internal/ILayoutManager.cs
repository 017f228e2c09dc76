/*
 * Holds the layout settings and a two-level array of result containers, which PerformLayout
 * arranges or PresetLayout resets, and reports the attributes to synchronize.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface ILayoutManager
    {
        ILayoutSettings LayoutSettings { get; }

        IResultContainer[][] ResultContainers { get; }

        void PerformLayout();

        void PresetLayout();

        IEnumerable<IAttribute> CollectSynchronizedAttributes();
    }
}
