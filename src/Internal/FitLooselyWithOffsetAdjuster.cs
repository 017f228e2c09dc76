/*
 * Widens a generic range by one unit (ops.One) on each side by lowering the minimum and raising
 * the maximum, so if One is 1, a range of 10 to 20 becomes 9 to 21.
 */
using System;
using NationalInstruments.Controls;
using NationalInstruments.DataInfrastructure.Descriptors;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal;

public class FitLooselyWithOffsetAdjuster : RangeAdjuster
{
    private static Range<TData> AddOffset<TData, TOffset, TOperations>(Range<TData> range)
        where TOperations : struct, IOpNumeric<TOffset>, IOpAddition<TData, TOffset>, IOpSubtraction<TData, TOffset>
    {
        TOperations ops = new();
        return new Range<TData>(ops.Subtract(range.Minimum, ops.One), ops.Add(range.Maximum, ops.One));
    }
}
