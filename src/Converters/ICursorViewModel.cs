/*
 * Exposes a graph cursor's name, its position values and its marker flags; only the position and
 * the off-screen flag can be set from outside.
 */
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Converters
{
    /// <summary>
    /// View model of a graph cursor.
    /// </summary>
    public interface ICursorViewModel
    {
        string CursorName { get; }

        IList<double> CursorValue { get; set; }

        bool IsActiveMarker { get; }

        bool IsOffScreen { get; set; }

        bool IsFixedMarker { get; }

        void SetAsActiveMarker();
    }
}
