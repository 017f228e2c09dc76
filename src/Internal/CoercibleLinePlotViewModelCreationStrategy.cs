using System.Collections;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Creates a line plot, or a linepoint plot using a solid color. Picks the plot type based on
    /// the amount of data points available.
    /// </summary>
    internal class CoercibleLinePlotViewModelCreationStrategy : IPlotViewModelCreationStrategy
    {
        /// <inheritdoc/>
        public IPlotViewModel Create(System.Windows.Media.SolidColorBrush solidColorBrush, object traceData)
        {
            // The plot type is chosen from the data at creation time only; later data of another
            // length keeps the first type.
            return PlotFactory.CreatePlotViewModel(GetExpectedPlotType(traceData), solidColorBrush);
        }

        /// <summary>
        /// Returns the <see cref="PlotType"/> given <paramref name="traceData"/>.
        /// </summary>
        public PlotType GetExpectedPlotType(object traceData)
        {
            int length;
            if (!TryGetDataLength(traceData, out length))
                return PlotType.Line;

            // A single sample cannot form a line, so points are drawn to keep it visible.
            if (length == 1)
                return PlotType.LineAndPoint;

            return PlotType.Line;
        }

        /// <summary>
        /// Returns false with length 0 for null or unrecognized data so callers fall back to a line
        /// plot.
        /// </summary>
        private static bool TryGetDataLength(object data, out int length)
        {
            var waveform = data as IWaveform;
            if (waveform != null)
            {
                length = waveform.SampleCount;
                return true;
            }

            var collection = data as IList;
            if (collection != null)
            {
                length = ListHelper.GetLength(collection);
                return true;
            }

            // Null is checked after the type tests because as-casts already return null for it;
            // null is expected and is not logged.
            if (data == null)
            {
                length = 0;
                return false;
            }

            // WARNING : Never localize this error message.
            Log.ReportErrorInternal(0, @"Unexpected trace datatype used with CoercibleLinePlotViewModelCreationStrategy.");
            // Any other type is logged, then treated like null.
            length = 0;
            return false;
        }
    }
}
