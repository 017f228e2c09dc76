/*
 * Defines a shared angular scale kind spanning -180 to 180 degrees whose data mapper shifts every
 * relative position by half a turn. The nested mapper forwards range, coercion, inversion flag,
 * range adjuster, change event, pan/zoom and restore to a stock -180..180 degree mapper. It
 * changes only the four mapping methods, applying the same half-turn shift on both the forward and
 * the inverse path.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Data;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.DataInfrastructure;
using System;

using Buffer = NationalInstruments.DataInfrastructure.Buffer<double>;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal;

internal sealed class MirroredAngularScaleKind : AngularScaleKind
{
    /// <summary>
    /// Single shared instance for use wherever this scale kind is selected.
    /// </summary>
    public static readonly MirroredAngularScaleKind Instance = new();

    public override Range<double> Range { get; } = new(-180, 180);

    public override bool IsInverted => false;

    public override string TickSymbol => Degrees.TickSymbol;

    public override string ToString() => Name;

    public override IRangeDataMapper<double> CreateDataMapper() => new MirroredDataMapper();

    private sealed class MirroredDataMapper : IRangeDataMapper<double>
    {
        /// <summary>
        /// Adds half a turn and wraps modulo 1: 0.25 gives 0.75, 0.75 gives 0.25 (1.25 % 1), and 0
        /// gives 0.5. Because the shift is exactly half the period, applying it twice returns any
        /// input in [0, 1), so it also serves as its own inverse below. The C# remainder keeps the
        /// sign of the dividend, so -0.75 gives -0.25 rather than 0.75.
        /// </summary>
        private static double AdjustRelativeValue(double relativeValue) => (relativeValue + 0.5) % 1.0;

        /// <summary>
        /// Each mapper builds its own base mapper, so a Range set through one mapper does not reach
        /// another.
        /// </summary>
        private readonly IRangeDataMapper<double> _baseMapper = AngularScaleKind.CreateCustomScaleKind(-180, +180, Degrees.TickSymbol, false).CreateDataMapper();

        #region IDataMapper<double> Properties
        public Type DataType => _baseMapper.DataType;

        public Range<double> Range
        {
            get => _baseMapper.Range;
            set => _baseMapper.Range = value;
        }

        public NationalInstruments.DataInfrastructure.Descriptors.IDataTypeDescriptor<double> Descriptor => _baseMapper.Descriptor;

        bool IRangeDataMapper.IsInverted
        {
            get => _baseMapper.IsInverted;
            set => _baseMapper.IsInverted = value;
        }

        RangeAdjuster IRangeDataMapper.RangeAdjuster
        {
            get => _baseMapper.RangeAdjuster;
            set => _baseMapper.RangeAdjuster = value;
        }

        event EventHandler<DataMapperChangedEventArgs> IDataMapper.DataMapperChanged
        {
            add => _baseMapper.DataMapperChanged += value;
            remove => _baseMapper.DataMapperChanged -= value;
        }
        #endregion

        #region IDataMapper<double> Methods

        public bool CanAcceptRange(Range<double> range)
        {
            return _baseMapper.CanAcceptRange(range);
        }

        public Range<double> CoerceRange(Range<double> range)
        {
            return _baseMapper.CoerceRange(range);
        }

        public IRangeDataMapperCalculator<double> GetMapperCalculator()
        {
            return _baseMapper.GetMapperCalculator();
        }

        bool IDataMapper<double>.Contains(double value)
        {
            return _baseMapper.Contains(value);
        }

        bool IDataMapper<double>.Overlaps(BufferCollection<double> data)
        {
            return _baseMapper.Overlaps(data);
        }

        void IDataMapper<double>.AdjustRange(BufferCollection<double> data, double minimumMargin, double maximumMargin)
        {
            _baseMapper.AdjustRange(data, minimumMargin, maximumMargin);
        }

        void IDataMapper.Transform(double panFactor, double zoomFactor)
        {
            _baseMapper.Transform(panFactor, zoomFactor);
        }

        void IDataMapper.Restore(object restoreState)
        {
            _baseMapper.Restore(restoreState);
        }
        #endregion

        IRange IRangeDataMapper.GetRange() => _baseMapper.GetRange();

        #region IDataMapper<double> Methods
        Buffer IDataMapper<double>.Map(Buffer values)
        {
            // The base-mapped buffer is disposed when the method exits. The shifted buffer
            // returned by Transform keeps its unit and traits.
            using var mapped = _baseMapper.Map(values);
            return mapped.Transform(AdjustRelativeValue, mapped.Unit, mapped.Traits);
        }

        double IDataMapper<double>.Map(double value)
        {
            return AdjustRelativeValue(_baseMapper.Map(value));
        }

        Buffer IDataMapper<double>.InverseMap(Buffer relativeValues, Unit unit)
        {
            // Shifting before the base inverse undoes the forward shift. The temporary shifted
            // buffer is disposed after the base mapper has used it.
            using var adjusted = relativeValues.Transform(AdjustRelativeValue, relativeValues.Unit, relativeValues.Traits);
            return _baseMapper.InverseMap(adjusted, unit);
        }

        bool IDataMapper<double>.TryInverseMap(double relativeValue, out double value)
        {
            // Same inverse shift as the buffer overload. Success and the output value come
            // straight from the base mapper.
            double adjusted = AdjustRelativeValue(relativeValue);
            return _baseMapper.TryInverseMap(adjusted, out value);
        }

        #endregion
    }
}
