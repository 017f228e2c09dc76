// Stand-in for the host control library's axis range adjustment policy.
using System;
using System.Collections.Generic;
using NationalInstruments.Controls.Data;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Decides the range an axis shows for its data.
    /// </summary>
    public abstract class RangeAdjuster
    {
        /// <summary>
        /// Gets the adjuster that keeps the axis range as it is.
        /// </summary>
        public static RangeAdjuster None { get; } = new KeepRangeAdjuster();

        /// <summary>
        /// Gets the adjuster that fits the range to the smallest and largest data value.
        /// </summary>
        public static RangeAdjuster FitExactly { get; } = new FitDataRangeAdjuster(false);

        /// <summary>
        /// Gets the adjuster that fits the range to the data, widened outward to whole steps.
        /// </summary>
        public static RangeAdjuster FitVisibleLoosely { get; } = new FitDataRangeAdjuster(true);

        /// <summary>
        /// Returns the range this adjuster chooses for the data shown against the mapper.
        /// </summary>
        public Range<TData> GetAdjustedRange<TData>(IEnumerable<IEnumerable<TData>> data, IRangeDataMapper<TData> mapper)
        {
            return this.GetAdjustedRangeCore(new RangeAdjusterArgs<TData>(data, mapper));
        }

        /// <summary>
        /// Chooses the range; by default the mapper's current range is kept.
        /// </summary>
        protected virtual Range<TData> GetAdjustedRangeCore<TData>(RangeAdjusterArgs<TData> args)
        {
            return args.Mapper.Range;
        }

        /// <summary>
        /// Keeps the mapper's current range.
        /// </summary>
        private sealed class KeepRangeAdjuster : RangeAdjuster
        {
        }

        /// <summary>
        /// Fits the range to the data, exactly or widened to whole steps of a power of ten.
        /// </summary>
        private sealed class FitDataRangeAdjuster : RangeAdjuster
        {
            private readonly bool loosely;

            public FitDataRangeAdjuster(bool loosely)
            {
                this.loosely = loosely;
            }

            protected override Range<TData> GetAdjustedRangeCore<TData>(RangeAdjusterArgs<TData> args)
            {
                Comparer<TData> comparer = Comparer<TData>.Default;
                bool found = false;
                TData minimum = default(TData);
                TData maximum = default(TData);
                foreach (IEnumerable<TData> series in args.Data)
                {
                    foreach (TData value in series)
                    {
                        if (value is double number && double.IsNaN(number))
                        {
                            continue;
                        }

                        if (!found || comparer.Compare(value, minimum) < 0)
                        {
                            minimum = value;
                        }

                        if (!found || comparer.Compare(value, maximum) > 0)
                        {
                            maximum = value;
                        }

                        found = true;
                    }
                }

                if (!found)
                {
                    return base.GetAdjustedRangeCore(args);
                }

                if (this.loosely && minimum is double low && maximum is double high && high > low)
                {
                    double step = Math.Pow(10, Math.Floor(Math.Log10(high - low)));
                    return (Range<TData>)(object)new Range<double>(Math.Floor(low / step) * step, Math.Ceiling(high / step) * step);
                }

                return new Range<TData>(minimum, maximum);
            }
        }
    }
}
