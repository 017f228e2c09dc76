using NationalInstruments.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Plugins;

#nullable enable

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Supplies the trace instance for a 'Analog Waveform Arrary Trace".
    /// </summary>
    internal sealed class AnalogWaveformArrayTrace : BaseAnalogWaveformTrace, IAnalogWaveformArrayTrace
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogWaveformArrayTrace"/> class; the
        /// axis information gives the labels and the default Y range of the graph.
        /// </summary>
        public AnalogWaveformArrayTrace(
            IDriverAttribute waveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange,
            IXAxisInformation xAxisInformation,
            IYAxisInformation yAxisInformation,
            PlotType plotType)
            : base(
                  attributesDeterminingTraceAvailability,
                  false,
                  new DefaultMarkerCollection(),
                  -1,
                  label,
                  nameForConfigurationExchange,
                  new List<IDriverAttribute> { waveformAttribute },
                  CreateGraphConfiguration(xAxisInformation, yAxisInformation))
        {
            XAxisInformation = xAxisInformation;
            YAxisInformation = yAxisInformation;
            PlotType = plotType;
        }

        /// <summary>
        /// Gets the x-axis information.
        /// </summary>
        public IXAxisInformation XAxisInformation { get; }

        /// <summary>
        /// Gets the y-axis information.
        /// </summary>
        public IYAxisInformation YAxisInformation { get; }

        /// <summary>
        /// Gets the plot type.
        /// </summary>
        public PlotType PlotType { get; }

        /// <summary>
        /// Gets the analog waveform array.
        /// </summary>
        public AnalogWaveform<float>[]? AnalogWaveforms => ((WaveformArrayAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex().ElementAt(0)).CurrentValue;

        /// <inheritdoc />
        public override IEnumerable<string> PlotLegendLabels =>
            CollectPlotLegendLabelsFromTraceArrayAttributes(DataAttributesCollection.CollectAttributesForCurrentIndex(), attribute => ((FloatWaveformArrayAttribute)attribute).PlotLegendLabels);

        /// <inheritdoc />
        public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
        {
            // Every attribute for the current index contributes its waveforms, so one data item
            // can hold waveforms from several array attributes.
            var dataAttributes = DataAttributesCollection.CollectAttributesForCurrentIndex();
            if (!dataAttributes.Any())
            {
                // With no attributes there is nothing to export, so an empty sequence is returned
                // rather than a data item with no waveforms.
                return Enumerable.Empty<IDataItem>();
            }

            // Create list of valid analog waveforms.
            var analogWaveforms = new List<AnalogWaveform<float>>();
            foreach (var dataAttribute in dataAttributes)
            {
                // Each attribute is cast to FloatWaveformArrayAttribute and its CurrentValue is
                // dereferenced without a null check, so every attribute here must be of that type
                // and hold an array.
                foreach (var waveform in ((FloatWaveformArrayAttribute)dataAttribute).CurrentValue!)
                {
                    // Waveforms with no samples are dropped so that the data item only carries
                    // waveforms that have data.
                    if (waveform.SampleCount > 0)
                    {
                        analogWaveforms.Add(waveform);
                    }
                }
            }

            // If every waveform was empty, no data item is produced, the same as when there are no
            // attributes.
            if (!analogWaveforms.Any())
            {
                return Enumerable.Empty<IDataItem>();
            }

            // All surviving waveforms, from every attribute, go into a single data item under the
            // trace label.
            var analogWaveformDataItem = new AnalogWaveformDataItem<float>(Label, analogWaveforms, parent);
            return new[] { analogWaveformDataItem };
        }

        /// <inheritdoc />
        public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
        {
            return new AnalogWaveformArrayTraceViewModel(this, Label, instrumentViewModel);
        }

        /// <summary>
        /// The X axis is a time axis of doubles or a long index axis, as the axis type says.
        /// </summary>
        private static DefaultGraphConfiguration CreateGraphConfiguration(IXAxisInformation xAxisInformation, IYAxisInformation yAxisInformation)
        {
            IXAxisGraphConfiguration xAxisGraphConfiguration = xAxisInformation.Type == AxisType.Integer
                ? new AnalogIntegerXAxisGraphConfiguration(xAxisInformation.Unit)
                : new AnalogDoubleXAxisGraphConfiguration(xAxisInformation.Unit, 4);

            return new DefaultGraphConfiguration(
                yAxisInformation.DefaultMinimumValue,
                yAxisInformation.DefaultMaximumValue,
                yAxisInformation.Unit,
                yAxisInformation.IsAutoScaleSupported,
                yAxisInformation.DefaultAutoScaleValue,
                xAxisGraphConfiguration);
        }
    }
}
