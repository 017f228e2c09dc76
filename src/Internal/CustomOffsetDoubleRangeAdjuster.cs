using System;
using System.Linq;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Data;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Adjusts the range of an axis by the value provided in the offset parameter. 
    /// This is mainly utilized by the Constellation Trace to add offset to the computed range for the axes.
    /// </summary>
    public class CustomOffsetDoubleRangeAdjuster : RangeAdjuster
    {
        private readonly Range<double> _offset;

        public CustomOffsetDoubleRangeAdjuster(Range<double> offset)
        {
            _offset = offset;
        }

        protected override Range<TData> GetAdjustedRangeCore<TData>(RangeAdjusterArgs<TData> args)
        {
            // Default when all data points are equal or empty: the offset alone becomes the range,
            // since fitting a single value gives zero width.
            IRange data = new Range<double>(_offset.Minimum, _offset.Maximum);

            if (args.Data.SelectMany(x => x).Distinct().Count() > 1)
            {
                var range = (Range<double>)(object)FitExactly.GetAdjustedRange(args.Data, args.Mapper);
                // Offsets are added to the fitted bounds, e.g. data from -1 to 1 with offset
                // (-0.5, 0.5) gives -1.5 to 1.5.
                data = new Range<double>(range.Minimum + _offset.Minimum, range.Maximum + _offset.Maximum);
            }
            // The casts assume TData is double; any other type fails at run time.
            return (Range<TData>)data;
        }
    }
}
