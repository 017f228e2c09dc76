using NationalInstruments.Common;
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     A waveform where each sample is a <see cref="Point"/>
    /// </summary>
    public class PointWaveform : GenericWaveform<Point>
    {
        /// <summary>
        /// Instantiates a <see cref="PointWaveform"/>.
        /// </summary>
        /// <param name="name">The name of the channel that this waveform is for.</param>
        /// <param name="samples">The samples within the waveform.</param>
        public PointWaveform(string name, Point[] samples) : base(name, samples)
        {
            // Without explicit units both axes default to fresh metric units, each axis getting
            // its own instance.
            XAxisUnits = UnitsFactory.CreateMetricUnits();
            YAxisUnits = UnitsFactory.CreateMetricUnits();
        }

        /// <summary>
        /// Instantiates a <see cref="PointWaveform"/>.
        /// </summary>
        /// <param name="name">The name of the channel that this waveform is for.</param>
        /// <param name="samples">The samples within the waveform.</param>
        /// <param name="xAxisUnits">The <see cref="IUnits"/> on the x axis.</param>
        /// <param name="yAxisUnits">The <see cref="IUnits"/> on the y axis.</param>
        public PointWaveform(string name, Point[] samples, IUnits xAxisUnits, IUnits yAxisUnits) : base(name, samples)
        {
            // These units are stored exactly as passed, and null is not rejected here.
            XAxisUnits = xAxisUnits;
            YAxisUnits = yAxisUnits;
        }

        /// <summary>
        /// An empty <see cref="PointWaveform"/>.
        /// </summary>
        public static PointWaveform Empty => new PointWaveform(string.Empty, new Point[0]);

        /// <summary>
        /// The units of the y axis. Included in conjunction with the upper web viewer, it allows for the
        /// correct x-axis units and y-axis units to be automatically applied.
        /// </summary>
        public IUnits YAxisUnits { get; private set; }

        /// <summary>
        /// The units of the x axis. Included in conjunction with the upper web viewer, it allows for the
        /// correct x-axis units and y-axis units to be automatically applied.
        /// </summary>
        public IUnits XAxisUnits { get; private set; }

        /// <summary>
        /// Updates the units of the <see cref="PointWaveform"/>.
        /// </summary>
        /// <param name="xAxisUnits">The new x axis units.</param>
        /// <param name="yAxisUnits">The new y axis units.</param>
        public void UpdateUnits(IUnits xAxisUnits, IUnits yAxisUnits)
        {
            // Both axes are replaced together; the samples and the channel name stay unchanged.
            XAxisUnits = xAxisUnits;
            YAxisUnits = yAxisUnits;
        }

        /// <summary>
        /// Makes a point-by-point, deeply-copied version of the current waveform(does not reference the data of the original waveform).
        /// </summary>
        public virtual PointWaveform Duplicate()
        {
            // Only the sample array is copied; the unit objects stay shared with the original
            // waveform.
            var newSamples = new Point[SampleCount];
            // Point is a struct, so copying the array copies every value and gives a buffer
            // independent of the original.
            System.Array.Copy(Samples, newSamples, SampleCount);

            return new PointWaveform(
                ChannelName,
                newSamples,
                XAxisUnits,
                YAxisUnits);
        }
    }
}
