using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Data capture item for spectrum waveform data.
    /// </summary>
    /// <threadsafety static="private">meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal sealed class SpectrumWaveformDataItem<T> : BaseDataItem, ITraceDataItem where T : IConvertible
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpectrumWaveformDataItem{T}"/> class.
        /// </summary>
        /// <param name="source">The source of the trace associated with this capture data item</param>
        /// <param name="waveformData">The waveform data.</param>
        /// <param name="parent">The parent.</param>
        public SpectrumWaveformDataItem(string source, IEnumerable<Spectrum<T>> waveformData, IDataItem parent)
            : base(source, parent)
        {
            // Unlike PointsArrayDataItem, each spectrum takes one column, so each header row has
            // one value per spectrum.
            WaveformData = waveformData;
            CustomHeaders = new List<TabularDataItemRow>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpectrumWaveformDataItem{T}"/> class.
        /// </summary>
        /// <param name="source">The source of the trace associated with this capture data item</param>
        /// <param name="waveformData">The waveform data.</param>
        /// <param name="parent">The parent.</param>
        public SpectrumWaveformDataItem(string source, Spectrum<T> waveformData, IDataItem parent)
              : this(source, new[] { waveformData }, parent) { }


        /// <summary>
        /// Gets the components of headers of the report. 
        /// Except for x-delta, all other properties in modulation precision waveform are available in channel, array and measurement levels. 
        /// On capture node level, data item is not meant for modulation precision waveform.
        /// </summary>
        /// <value>The custom headers.</value>
        public IList<TabularDataItemRow> CustomHeaders { get; private set; }

        /// <summary>
        /// Gets the waveform data of the node.
        /// </summary>
        public IEnumerable<Spectrum<T>> WaveformData { get; private set; }

        /// <summary>
        /// Interfaces to the Accept method of its child class of <see cref="ICaptureDataVisitor"/>.
        /// </summary>
        /// <param name="captureDataVisitor">The capture data visitor.</param>
        public override void Accept(ICaptureDataVisitor captureDataVisitor)
        {
            captureDataVisitor.Visit(this);
        }

        /// <summary>
        /// Get properties excluding x-delta, which is 1/ sample rate.
        /// </summary>
        /// <returns>List of tabular data item row objects detailing the waveform's attributes.</returns>
        public IEnumerable<TabularDataItemRow> CollectWaveformHeaders()
        {
            var headers = new List<TabularDataItemRow>();
            string[] channelNames = WaveformData.Select(x => x.ChannelName).ToArray();
            // The channel row needs both a channel that differs from Source and more than one
            // distinct name, so several spectra on one shared foreign channel also leave it out.
            if (WaveformData.Any(x => x.ChannelName != Source) && channelNames.Distinct().Count() > 1)
            {
                headers.Add(new TabularDataItemRow(Strings.ChannelName, channelNames));
            }

            // Values are formatted with the current culture, so the decimal separator in the
            // report follows the user's locale.
            string[] StartFrequencyValues = WaveformData.Select(x => x.StartFrequency.ToString(CultureInfo.CurrentCulture)).ToArray();
            headers.Add(new TabularDataItemRow(
                        "Start Frequency",
                        StartFrequencyValues,
                        InstrumentFramework.Resources.Strings.Hz));

            string[] FrequencyIncrementValues = WaveformData.Select(x => x.FrequencyIncrement.ToString(CultureInfo.CurrentCulture)).ToArray();
            headers.Add(new TabularDataItemRow(
                        "Frequency Increment",
                        FrequencyIncrementValues,
                        InstrumentFramework.Resources.Strings.Hz));

            // A null description is turned into empty so it counts the same as a missing one when
            // deciding whether to write the row.
            var descriptionValues = WaveformData.Select(x => !string.IsNullOrEmpty(x.UnitDescription) ? x.UnitDescription : string.Empty).ToArray();
            if (descriptionValues.Any(x => !string.IsNullOrEmpty(x)))
            {
                headers.Add(new TabularDataItemRow("Y-Axis Unit",descriptionValues));
            }

            // The sample count comes last and is formatted with the current culture through the
            // default ToString.
            headers.Add(new TabularDataItemRow("Sample Count", WaveformData.Select(x => x.SampleCount.ToString()).ToArray()));
            return headers;
        }
    }
}
