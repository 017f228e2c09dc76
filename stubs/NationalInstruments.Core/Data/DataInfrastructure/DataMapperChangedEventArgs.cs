// Stand-in for the host data infrastructure's mapper-changed event data.
using System;

namespace NationalInstruments.DataInfrastructure
{
    /// <summary>
    /// Data of the event raised when a data mapper changes.
    /// </summary>
    public class DataMapperChangedEventArgs : EventArgs
    {
    }
}
