using System.Collections.Generic;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary> Node specific to <see cref="IMode"/>, containing information from <see cref="ModeToolWindowViewModel"/> and
    /// derived classes to be saved onto file.</summary>
    /// <threadsafety static="private">meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal sealed class ModeDataCaptureItem : IDataCaptureItem
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ModeDataCaptureItem"/> class.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <param name="modeConfiguration">The mode configuration.</param>
        /// <param name="measurementCaptureItems">The list of measurement data capture items.</param>
        public ModeDataCaptureItem(IMode mode, TabularDataItem modeConfiguration, IEnumerable<MeasurementDataCaptureItem> measurementCaptureItems)
        {
            // The instance keeps the enumerable as passed and does not copy it, so a lazy sequence
            // is enumerated again by each strategy that walks the measurements.
            Mode = mode;
            // MeasurementCaptureItems stays publicly settable, so the strategies read whatever
            // sequence is current when Save runs, not the one given here.
            MeasurementCaptureItems = measurementCaptureItems;
            // Nothing here checks for null, and the strategies read ModeConfiguration and
            // MeasurementCaptureItems without a guard.
            ModeConfiguration = modeConfiguration;
        }
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public IMode Mode { get; private set; }

        /// <summary>
        /// Gets the mode configuration.
        /// </summary>
        /// <value>The mode configuration.</value>
        public TabularDataItem ModeConfiguration { get; private set; }

        /// <summary>
        /// Gets or sets the measurement data capture items.
        /// </summary>
        /// <value>The measurement capture items.</value>
        public IEnumerable<MeasurementDataCaptureItem> MeasurementCaptureItems { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible { get; set; }
    }
}
