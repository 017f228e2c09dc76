using System.Collections.ObjectModel;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Header of a results container, where a measurement is picked and then one of its results.
    /// </summary>
    internal interface IResultsContainerHeaderViewModel : IInstrumentAttributeObserver
    {
        /// <summary>
        /// The Enabled Measurements available
        /// </summary>
        ObservableCollection<IMeasurement> EnabledMeasurements { get; }

        /// <summary>
        /// The Available Results available
        /// </summary>
        ObservableCollection<IResult> AvailableResults { get; }

        /// <summary>
        /// The Selected Measurement.
        /// </summary>
        IMeasurement SelectedMeasurement { get; set; }

        /// <summary>
        /// The Selected Result.
        /// </summary>
        IResult SelectedResult { get; set; }
    }
}
