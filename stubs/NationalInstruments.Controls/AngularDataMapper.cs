// Stand-in for the host control library's mapper of an angular scale.
using System;
using System.Collections.Generic;
using NationalInstruments.Controls.Data;
using NationalInstruments.DataInfrastructure;
using NationalInstruments.DataInfrastructure.Descriptors;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Maps angles linearly to relative positions, 0 at the start and 1 at the end of its range
    /// (the other way round when inverted); its range stays within the angles of the scale.
    /// </summary>
    internal sealed class AngularDataMapper : IRangeDataMapper<double>
    {
        private readonly Range<double> scaleRange;
        private Range<double> range;
        private bool isInverted;

        /// <summary>
        /// Creates the mapper of a scale spanning the given angles.
        /// </summary>
        public AngularDataMapper(Range<double> scaleRange, bool isInverted)
        {
            this.scaleRange = scaleRange;
            this.range = scaleRange;
            this.isInverted = isInverted;
        }

        /// <inheritdoc/>
        public event EventHandler<DataMapperChangedEventArgs> DataMapperChanged;

        /// <inheritdoc/>
        public Type DataType => typeof(double);

        /// <inheritdoc/>
        public IDataTypeDescriptor<double> Descriptor => null;

        /// <inheritdoc/>
        public Range<double> Range
        {
            get
            {
                return this.range;
            }

            set
            {
                this.range = this.CoerceRange(value);
                this.DataMapperChanged?.Invoke(this, new DataMapperChangedEventArgs());
            }
        }

        /// <inheritdoc/>
        public bool IsInverted
        {
            get
            {
                return this.isInverted;
            }

            set
            {
                this.isInverted = value;
                this.DataMapperChanged?.Invoke(this, new DataMapperChangedEventArgs());
            }
        }

        /// <inheritdoc/>
        public RangeAdjuster RangeAdjuster { get; set; } = RangeAdjuster.None;

        /// <inheritdoc/>
        public IRange GetRange() => this.range;

        /// <inheritdoc/>
        public bool CanAcceptRange(Range<double> value) => value.Minimum < value.Maximum && value == this.CoerceRange(value);

        /// <inheritdoc/>
        public Range<double> CoerceRange(Range<double> value)
        {
            return new Range<double>(
                Math.Clamp(value.Minimum, this.scaleRange.Minimum, this.scaleRange.Maximum),
                Math.Clamp(value.Maximum, this.scaleRange.Minimum, this.scaleRange.Maximum));
        }

        /// <inheritdoc/>
        public IRangeDataMapperCalculator<double> GetMapperCalculator() => null;

        /// <inheritdoc/>
        public bool Contains(double value) => value >= this.range.Minimum && value <= this.range.Maximum;

        /// <inheritdoc/>
        public bool Overlaps(BufferCollection<double> data)
        {
            foreach (double value in ReadValues(data))
            {
                if (this.Contains(value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <inheritdoc/>
        public void AdjustRange(BufferCollection<double> data, double minimumMargin, double maximumMargin)
        {
            Range<double> fitted = this.RangeAdjuster.GetAdjustedRange(new[] { ReadValues(data) }, this);
            double span = fitted.Maximum - fitted.Minimum;
            this.Range = new Range<double>(fitted.Minimum - (span * minimumMargin), fitted.Maximum + (span * maximumMargin));
        }

        /// <inheritdoc/>
        public void Transform(double panFactor, double zoomFactor)
        {
            double span = this.range.Maximum - this.range.Minimum;
            double center = this.range.Minimum + (span / 2) + (span * panFactor);
            double halfSpan = span * zoomFactor / 2;
            this.Range = new Range<double>(center - halfSpan, center + halfSpan);
        }

        /// <inheritdoc/>
        public void Restore(object restoreState)
        {
            if (restoreState is Range<double> restoredRange)
            {
                this.Range = restoredRange;
            }
        }

        /// <inheritdoc/>
        public Buffer<double> Map(Buffer<double> values) => values.Transform(this.Map, values.Unit, values.Traits);

        /// <inheritdoc/>
        public double Map(double value)
        {
            double relative = (value - this.range.Minimum) / (this.range.Maximum - this.range.Minimum);
            return this.isInverted ? 1 - relative : relative;
        }

        /// <inheritdoc/>
        public Buffer<double> InverseMap(Buffer<double> relativeValues, Unit unit) => relativeValues.Transform(this.InverseMap, unit, relativeValues.Traits);

        /// <inheritdoc/>
        public bool TryInverseMap(double relativeValue, out double value)
        {
            value = this.InverseMap(relativeValue);
            return !double.IsNaN(value);
        }

        /// <summary>
        /// Returns the values of all buffers, read by passing each buffer through an identity transform.
        /// </summary>
        private static List<double> ReadValues(BufferCollection<double> data)
        {
            var values = new List<double>();
            foreach (Buffer<double> buffer in data)
            {
                using Buffer<double> copy = buffer.Transform(
                    value =>
                    {
                        values.Add(value);
                        return value;
                    },
                    buffer.Unit,
                    buffer.Traits);
            }

            return values;
        }

        private double InverseMap(double relativeValue)
        {
            double relative = this.isInverted ? 1 - relativeValue : relativeValue;
            return this.range.Minimum + (relative * (this.range.Maximum - this.range.Minimum));
        }
    }
}
