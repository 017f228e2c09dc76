/*
 * Wraps the first complex waveform of an IQ attribute for export and records its time offset and
 * sample interval in seconds, along with its sample count. CollectWaveformHeaders turns those
 * values into label-value rows, plus a row naming the real and imaginary channels. The two extract
 * methods copy the samples out either as separate real and imaginary arrays or as one interleaved
 * array. Accept hands the item to the visitor's IQ overload.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class IQDataItem : BaseDataItem
    {
        private readonly GenericWaveform<ComplexSingle> _complexWaveform;

        public IQDataItem(string source, ComplexSingleEnumerableArrayAttribute rawIQData) : base(source)
        {
            // A null attribute, a null value or an empty sequence leaves the waveform unset and
            // all three properties at zero; when there are several waveforms, only the first is
            // kept.
            if (rawIQData?.CurrentValue != null && rawIQData.CurrentValue.Any())
            {
                _complexWaveform = rawIQData.CurrentValue.First();
                SetWaveformProperties(_complexWaveform);
            }
        }

        public int NumberOfComplexSamples { get; private set; }

        public double TimeOffset { get; private set; }

        public double SampleInterval { get; private set; }

        public override void Accept(ICaptureDataVisitor captureDataVisitor)
        {
            captureDataVisitor.Visit(this);
        }

        /// <summary>
        /// The time offset and sample interval carry the seconds unit and the sample count has
        /// none; the channel row lists real before imaginary, the same order in which the CSV
        /// visitor writes the data columns.
        /// </summary>
        public IEnumerable<TabularDataItemRow> CollectWaveformHeaders()
        {
            var channelNames = new[]
            {
                Strings.RealIQDataChannelName,
                Strings.ImaginaryIQDataChannelName,
            };
            return new List<TabularDataItemRow>
            {
                new TabularDataItemRow(Strings.TimeOffsetCsvLabel, TimeOffset.ToString(CultureInfo.CurrentCulture),
                    NationalInstruments.InstrumentFramework.Resources.Strings.S),
                new TabularDataItemRow(Strings.SampleIntervalCsvLabel, SampleInterval.ToString(CultureInfo.CurrentCulture),
                    NationalInstruments.InstrumentFramework.Resources.Strings.S),
                new TabularDataItemRow(Strings.SampleCountCsvLabel, NumberOfComplexSamples.ToString(CultureInfo.CurrentCulture)),
                new TabularDataItemRow(Strings.ChannelName, channelNames),
            };
        }

        private void SetWaveformProperties(GenericWaveform<ComplexSingle> complexWaveform)
        {
            var precisionWaveformTiming = complexWaveform.GetWaveformTiming();
            TimeOffset = precisionWaveformTiming.TimeOffset.TotalSeconds;
            SampleInterval = precisionWaveformTiming.SampleInterval.TotalSeconds;
            NumberOfComplexSamples = complexWaveform.SampleCount;
        }

        /// <summary>
        /// Both arrays get one entry per complex sample, and index i of each holds the matching
        /// part of sample i.
        /// </summary>
        public void ExtractIQData(out float[] realData, out float[] imaginaryData)
        {
            int waveformSampleCount = _complexWaveform.SampleCount;
            realData = new float[waveformSampleCount];
            imaginaryData = new float[waveformSampleCount];

            for (int sampleIndex = 0; sampleIndex < waveformSampleCount; sampleIndex++)
            {
                ComplexSingle sample = _complexWaveform.Samples[sampleIndex];

                realData[sampleIndex] = sample.Real;
                imaginaryData[sampleIndex] = sample.Imaginary;
            }
        }

        /// <summary>
        /// The array is twice the sample count with the parts alternating; e.g. samples (1, 2) and
        /// (3, 4) give 1, 2, 3, 4, with real parts at even indexes.
        /// </summary>
        public void ExtractInterleavedIQData(out float[] interleavedData)
        {
            int waveformSampleCount = _complexWaveform.SampleCount;
            interleavedData = new float[2 * waveformSampleCount];
            int currentIndex = 0;

            for (int sampleIndex = 0; sampleIndex < waveformSampleCount; sampleIndex++)
            {
                var sample = _complexWaveform.Samples[sampleIndex];

                interleavedData[currentIndex++] = sample.Real;
                interleavedData[currentIndex++] = sample.Imaginary;
            }
        }
    }
}
